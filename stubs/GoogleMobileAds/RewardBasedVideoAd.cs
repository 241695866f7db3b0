// Stand-in for the rest of the Google Mobile Ads SDK (GoogleMobileAds.Api): the rewarded video,
// requests, rewards and the interstitial, with only the members that the game calls. No ads are
// fetched: on line a request fills at once; off line it fails on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }

		public double Amount { get; set; }
	}

	/// <summary>
	/// Type only: nothing here shows native ads.
	/// </summary>
	public class CustomNativeTemplateAd
	{
	}

	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
		private AdRequest waiting;
		private bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public static RewardBasedVideoAd Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// One request at a time: this one replaces any that waits. A failure is raised on a later
		/// frame, never from in here, since a handler may ask again at once.
		/// </summary>
		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = Application.internetReachability != NetworkReachability.NotReachable;
			if (loaded)
			{
				waiting = null;
				Raise(OnAdLoaded, EventArgs.Empty);
				return;
			}
			waiting = request;
			StandIn.NextFrame(() =>
			{
				if (waiting == request)
				{
					waiting = null;
					Raise(OnAdFailedToLoad, new AdFailedToLoadEventArgs { Message = "Network Error" });
				}
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary>
		/// Plays the loaded video to its end; it is used up.
		/// </summary>
		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Console.WriteLine("[ad] A rewarded video plays to its end.");
			Raise(OnAdOpening, EventArgs.Empty);
			Raise(OnAdStarted, EventArgs.Empty);
			Raise(OnAdRewarded, new Reward { Type = "reward", Amount = 1 });
			Raise(OnAdClosed, EventArgs.Empty);
		}

		private void Raise<T>(EventHandler<T> handlers, T args)
		{
			if (handlers != null)
			{
				handlers(this, args);
			}
		}
	}

	public class InterstitialAd
	{
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = Application.internetReachability != NetworkReachability.NotReachable;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				Console.WriteLine("[ad] An interstitial ad shows.");
			}
		}
	}
}
