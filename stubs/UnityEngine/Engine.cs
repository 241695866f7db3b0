// Stand-in for the Unity engine (UnityEngine): time, keys, the log, coroutines' waits, the network
// state, saved preferences, sound, physics' types, materials and sprites, with only the members
// that the game's scripts, the example and the tests call.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime
		{
			get { return StandIn.FrameTime * timeScale; }
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		/// <summary>
		/// True during the one frame in which the key was released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return StandIn.KeyReleased(key);
		}
	}

	/// <summary>
	/// Writes to Player.log in the working directory, as Unity's player log.
	/// </summary>
	public static class Debug
	{
		private static StreamWriter log;

		public static void Log(object message)
		{
			if (log == null)
			{
				log = new StreamWriter("Player.log", false) { AutoFlush = true };
			}
			log.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine
	{
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>
		/// Settable here, unlike Unity's, so that the example can take the phone off line.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>
	/// Values live in memory; Save writes them to PlayerPrefs.txt in the working directory, one
	/// "key=value" a line with strings in quotes, and the first use in a run reads that file.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, object> values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
					{
						int equals = line.IndexOf('=');
						string value = line.Substring(equals + 1);
						values[line.Substring(0, equals)] = value.StartsWith("\"") ? (object)value.Trim('"') : int.Parse(value, CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				lines.Add(pair.Key + "=" + (pair.Value is string ? "\"" + pair.Value + "\"" : pair.Value));
			}
			File.WriteAllLines(FileName, lines);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, object>();
		}
	}

	/// <summary>
	/// Every clip here lasts one second.
	/// </summary>
	public class AudioSource : Component
	{
		private float startedAt = float.NegativeInfinity;

		public bool isPlaying
		{
			get { return StandIn.UnscaledTime - startedAt < 1; }
		}

		public void Play()
		{
			startedAt = StandIn.UnscaledTime;
		}

		public void Stop()
		{
			startedAt = float.NegativeInfinity;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
	}

	/// <summary>
	/// A blank placeholder: only its name.
	/// </summary>
	public class Sprite : Object
	{
	}
}
