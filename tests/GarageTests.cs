/*
 * Drives the kart-selection scene "TukSelection" through text commands and checks the screens it
 * prints, the saved PlayerPrefs.txt file and the Player.log lines. The tests cover browsing with
 * wrap-around, the padlock on locked karts, buying with coins, the popups shown when coins are
 * short online or offline, rewarded videos that add coins, and starting a race. Each test begins
 * from emptied prefs and circuit 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The kart garage.
/// </summary>
public class GarageTests
{
	public GarageTests()
	{
		// xUnit builds a new instance for every test, so this runs before each one; GlobalVars is
		// static and keeps its values between tests, which is why circuito is reset here too.
		PlayerPrefs.DeleteAll();
		GlobalVars.circuito = 1;
	}

	[Fact]
	public void BrowsingWrapsAndShowsThePadlockOnLockedKartsOnly()
	{
		// A kartNblock value of 1 marks kart N as unlocked, so kart5 shows no padlock while the
		// locked kart2 does.
		PlayerPrefs.SetInt("kart5block", 1);
		Assert.DoesNotContain("candado", Example.Begin("TukSelection"));
		Assert.Contains("Canvas/kartImage [kart2]\nCanvas/candado", Example.Do("goDer"));
		Example.Do("goIzq");
		// Two steps left from kart2 pass kart1 and wrap round to kart5, the last kart.
		string screen = Example.Do("goIzq");
		Assert.Contains("Canvas/kartImage [kart5]", screen);
		Assert.DoesNotContain("candado", screen);
		Assert.Contains("Canvas/kartImage [kart1]", Example.Do("goDer"));
	}

	[Fact]
	public void BuyingPaysUnlocksAndSaves()
	{
		// Kart2 costs 1000 here: 1200 less 1000 leaves the 200$ checked below.
		PlayerPrefs.SetInt("moneyTotal", 1200);
		Example.Begin("TukSelection");
		Example.Do("goDer");
		Assert.Contains("Canvas/unlockEmer\nCanvas/unlockEmer/ventana1", Example.Do("gokart"));
		string screen = Example.Do("doYes");
		Assert.Contains("Canvas/money \"200$\"", screen);
		Assert.DoesNotContain("candado", screen);
		Assert.DoesNotContain("ventana1", screen);
		Assert.Contains("kart2block=1", File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void TooFewCoinsOfferTheVideoOnlineAndVentana2Offline_NoAndEscapeCloseThePopup()
	{
		Example.Begin("TukSelection");
		Example.Do("goDer");
		Example.Do("gokart");
		// With no coins and a connection, confirming offers the video window.
		Assert.Contains("Canvas/unlockEmer/ventanaVideo", Example.Do("doYes"));
		Assert.DoesNotContain("unlockEmer", Example.Do("doNo"));
		Example.Do("offline");
		Example.Do("gokart");
		string screen = Example.Do("doYes");
		Assert.Contains("Canvas/unlockEmer/ventana2", screen);
		Assert.DoesNotContain("ventanaVideo", screen);
		screen = Example.Do("escape");
		Assert.StartsWith("== TukSelection ==", screen);
		Assert.DoesNotContain("unlockEmer", screen);
	}

	[Fact]
	public void AWatchedVideoAddsAHundredSavedCoins_AndTheNextOneLoads()
	{
		Example.Begin("TukSelection");
		// The first video adds 100 to zero coins and saves the total at once; the second play
		// shows that the next ad was loaded.
		string screen = Example.Do("verVideo");
		Assert.Contains("[ad] A rewarded video plays", screen);
		Assert.Contains("Canvas/money \"100$\"", screen);
		Assert.Contains("moneyTotal=100", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Contains("[ad] A rewarded video plays", Example.Do("verVideo"));
	}

	[Fact]
	public void OfflineFailedLoadsAreRetried_AndWithNoVideoTheCoinsComeAnyway()
	{
		Example.Begin("SelectionMode");
		Example.Do("offline");
		Example.Do("avanzar 1");
		// Waiting lets the offline loads fail and retry; with no video ready, verVideo still
		// grants the coins.
		Example.Do("wait 1");
		string screen = Example.Do("verVideo");
		Assert.DoesNotContain("rewarded video", screen);
		Assert.Contains("Canvas/money \"100$\"", screen);
	}

	[Fact]
	public void GoGoStartsTheRaceOnAnUnlockedKartOnly_AndTheGarageItLeftHearsNoMoreAds()
	{
		PlayerPrefs.SetInt("kart2block", 1);
		Example.Begin("TukSelection");
		Example.Do("goDer");
		Example.Do("goDer");
		// Kart3 is still locked, so goGo shows no loading screen.
		Assert.DoesNotContain("loading", Example.Do("goGo"));
		Example.Do("goIzq");
		Assert.Contains("Canvas/loading", Example.Do("goGo"));
		// The second kart, kart2, is stored as 1.
		Assert.Equal(1, GlobalVars.cocheElegido);
		// The race scene loads after four seconds: 3.9 s still shows the garage, and 0.1 s more
		// shows the game.
		Assert.StartsWith("== TukSelection ==", Example.Do("wait 3.9"));
		Assert.StartsWith("== Game ==", Example.Do("wait 0.1"));
		Example.Do("offline");
		Example.Do("nextLevel");
		Example.Do("avanzar 1");
		int failures = File.ReadAllLines("Player.log").Count(line => line.StartsWith("FALLOCARGAR"));
		Example.Do("wait 0.1");
		// Exactly five new failures are expected in that 0.1 s; failures reported by the garage
		// left for the race would raise the count.
		Assert.Equal(failures + 5, File.ReadAllLines("Player.log").Count(line => line.StartsWith("FALLOCARGAR")));
	}
}
