/*
 * Plays the Game scene on circuit 2 and checks the HUD, clock, pause, checkpoints, finish result
 * and saved records, game over, part damage, wheel turning and the AI car following its target.
 * Some tests set UIController's static fields directly and then wait 0.02 s so one update can act
 * on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The race on circuit 2 with kart 1, sound and vibration on.
/// </summary>
public class RaceTests
{
	public RaceTests()
	{
		PlayerPrefs.DeleteAll();
		GlobalVars.circuito = 2;
		// Kart 0 is the default; tests that need another kart set it before Begin.
		GlobalVars.cocheElegido = 0;
		GlobalVars.sound = GlobalVars.vib = true;
	}

	[Fact]
	public void HudShowsMoneyTheChosenCircuitAndTheClock_PauseStopsIt_RetryStartsAgain()
	{
		PlayerPrefs.SetInt("moneyTotal", 300);
		string screen = Example.Begin("Game");
		Assert.Contains("HUD/coinText \"300$\"", screen);
		Assert.Contains("\nCircuito2\n", screen);
		Assert.DoesNotContain("Circuito1", screen);
		Assert.DoesNotContain("Circuito3", screen);
		Assert.Contains("HUD/timeBar \"TIME: 00:01\"", Example.Do("wait 1"));
		Assert.Contains("HUD/horn (sound playing)", Example.Do("downHorn"));
		// Pausing stops time and shows PauseMenu while the horn keeps playing.
		Assert.Contains("(time stopped)\nHUD\nHUD/horn (sound playing)\nHUD/PauseMenu", Example.Do("escape"));
		// The clock stays at 00:01 through a paused wait; after Resume, two more seconds bring it
		// to 00:03.
		Assert.Contains("TIME: 00:01", Example.Do("wait 2"));
		Assert.DoesNotContain("PauseMenu", Example.Do("Resume"));
		Assert.Contains("TIME: 00:03", Example.Do("wait 2"));
		Assert.Contains("TIME: 00:00", Example.Do("Retry"));
	}

	[Fact]
	public void CheckpointsOpenInTurn_MetaShowsTheResultAndSavesIt()
	{
		GlobalVars.cocheElegido = 1;
		// Kart 1 gets the blue material.
		Assert.Contains("Kart material RGBA(0.000, 0.000, 1.000, 1.000)", Example.Begin("Game"));
		Example.Do("wait 2");
		string[] order = { "Primero", "Segundo", "Tercero", "Cuarto", "Meta" };
		for (int i = 0; i < 4; i++)
		{
			// Entering a checkpoint hides it and shows the next one, so they can only be passed in
			// order.
			string screen = Example.Do("enter " + order[i]);
			Assert.Contains("Circuito2/Checkpoints/" + order[i + 1] + "\n", screen);
			Assert.DoesNotContain("Circuito2/Checkpoints/" + order[i] + "\n", screen);
		}
		string result = Example.Do("enter Meta");
		Assert.Contains("[vibrator]", result);
		Assert.Contains("(time stopped)", result);
		// Finishing first after 2 s with no damage pays 500 and saves it, together with the best
		// position and time.
		Assert.Contains("HUD/succesMenu/positionSuccessText \"1º\"\nHUD/succesMenu/timeGameSuccess \"00:02\"\nHUD/succesMenu/damageGameSuccess \"0%\"\nHUD/succesMenu/moneySuccess \"500$\"", result);
		Assert.Equal(500, PlayerPrefs.GetInt("moneyTotal", 0));
		Assert.Equal("1", PlayerPrefs.GetString("bestpositioncircuito2"));
		// The time is saved as the raw seconds, for example "2.0…", not as mm:ss.
		Assert.StartsWith("2.", PlayerPrefs.GetString("besttimecircuito2"));
		// The selection screen then shows the new money and the formatted record.
		Assert.Contains("Canvas/money \"500$\"\nCanvas/BestTimeCircuit1 \"\"\nCanvas/BestTimeCircuit2 \"00:02\"", Example.Do("nextLevel"));
	}

	[Fact]
	public void ActivarFinIAShowsFinIA_FinIAHides_TrofeoGoesWithAVibration()
	{
		Example.Begin("Game");
		string screen = Example.Do("enter ActivarFinIA");
		Assert.Contains("Circuito2/Checkpoints/FinIA", screen);
		Assert.DoesNotContain("ActivarFinIA", screen);
		// Entering FinIA hides it as well.
		Assert.DoesNotContain("FinIA", Example.Do("enter FinIA"));
		screen = Example.Do("enter Trofeo");
		Assert.Contains("[vibrator]", screen);
		Assert.DoesNotContain("Trofeo", screen);
	}

	[Fact]
	public void AudioIsPausedWhileSoundIsOff()
	{
		GlobalVars.sound = false;
		Assert.Contains("(audio paused)", Example.Begin("Game"));
	}

	[Theory]
	[InlineData(1, 2, "460$")]
	[InlineData(2, 5, "200$")]
	[InlineData(1, 25, "20$")]
	public void ThePrizeShrinksWithPositionAndDamage(int position, int parts, string prize)
	{
		Example.Begin("Game");
		// The part count is set, then one update runs; position and the finished flag are set
		// afterwards, and the next update shows the prize.
		UIController.piezas = parts;
		Example.Do("wait 0.02");
		GlobalVars.position = position;
		UIController.Terminado = true;
		// Each row gives a position, a number of broken parts and the prize expected from them.
		Assert.Contains("HUD/succesMenu/moneySuccess \"" + prize + "\"", Example.Do("wait 0.02"));
	}

	[Theory]
	[InlineData("100", true)]
	[InlineData("0", false)]
	public void ABetterTimeReplacesTheBestAndAWorseOneDoesNot(string best, bool replaced)
	{
		PlayerPrefs.SetString("besttimecircuito2", best);
		Example.Begin("Game");
		Example.Do("wait 1");
		UIController.Terminado = true;
		Example.Do("wait 0.02");
		// A 1-second run beats a saved 100 and replaces it; a saved 0 is lower and stays.
		Assert.Equal(replaced ? GlobalVars.tiempoPartida.ToString() : best, PlayerPrefs.GetString("besttimecircuito2"));
	}

	[Fact]
	public void GameOverShowsItsWindowAndStopsTime_BeforeAnyFinish()
	{
		Example.Begin("Game");
		// Game over stops time and shows only its own window.
		Assert.Contains("(time stopped)\nHUD\nHUD/horn\nHUD/GameOverMenu", Example.Do("SetGameOver"));
		Example.Begin("Game");
		UIController.gameOver = true;
		// With both flags set, game over wins: no success menu appears and no money is saved.
		UIController.Terminado = true;
		string screen = Example.Do("wait 0.02");
		Assert.Contains("(time stopped)\nHUD\nHUD/horn\nHUD/GameOverMenu", screen);
		Assert.DoesNotContain("succesMenu", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("moneyTotal", 0));
	}

	[Fact]
	public void APlayersPartBreaksOnceForFourPercent_AnAIPartForNone_NeitherOnItsOwnBodyOrACheckpoint()
	{
		Example.Begin("Game");
		// A part hitting the kart's own body or a checkpoint breaks nothing.
		Example.Do("hit Parachoques ColliderBody");
		Example.Do("hit Aleron Primero");
		string screen = Example.Do("hit Capo Primero");
		Assert.DoesNotContain("piezaRota", screen);
		Assert.Contains("DAMAGE: 0%", screen);
		// The first hit breaks the part, vibrates, plays the crash sound and adds 4% damage.
		screen = Example.Do("hit Parachoques");
		Assert.Contains("[vibrator]", screen);
		Assert.Contains("Kart/Delante/choque (sound playing)\nKart/Delante/piezaRota\n", screen);
		Assert.Contains("DAMAGE: 4%", screen);
		// A second hit on the same part adds nothing; a new part brings damage to 8%.
		Assert.Contains("DAMAGE: 4%", Example.Do("hit Parachoques"));
		Assert.Contains("DAMAGE: 8%", Example.Do("hit Aleron"));
		screen = Example.Do("hit Capo");
		// Capo belongs to the AI car, so it breaks without vibration and without player damage.
		Assert.Contains("CocheIA/Carroceria/piezaRota", screen);
		Assert.DoesNotContain("[vibrator]", screen);
		Assert.Contains("DAMAGE: 8%", screen);
	}

	[Fact]
	public void APartBreaksSilentlyWhenTheSavedSettingsAreOff()
	{
		// These saved settings turn sound and vibration off, although the constructor set both on.
		PlayerPrefs.SetInt("vib", 0);
		PlayerPrefs.SetInt("sound", 0);
		Example.Begin("Game");
		string screen = Example.Do("hit Aleron");
		Assert.DoesNotContain("[vibrator]", screen);
		Assert.DoesNotContain("(sound playing)", screen);
		Assert.Contains("DAMAGE: 4%", screen);
	}

	[Fact]
	public void PedalWheelsTurnForwardOrBackWhileHeld()
	{
		Example.Begin("Game");
		Assert.Contains("Kart/ruedaTD\n", Example.Do("wait 0.1"));
		Example.Do("girar");
		// Accelerating for 0.1 s turns the wheel −43.2°, shown as 360 − 43.2 = 316.80, which is
		// 432° per second.
		Assert.Contains("Kart/ruedaTD rotation (316.80, 0.00, 0.00)", Example.Do("wait 0.1"));
		Example.Do("cancelGiro");
		// Releasing keeps the last angle.
		Assert.Contains("Kart/ruedaTD rotation (316.80, 0.00, 0.00)", Example.Do("wait 0.1"));
		Example.Begin("Game");
		Example.Do("frenar");
		// Braking turns the wheel the other way, by +43.2°.
		Assert.Contains("Kart/ruedaTD rotation (43.20, 0.00, 0.00)", Example.Do("wait 0.1"));
	}

	[Fact]
	public void AIWheelsTurnByThemselves()
	{
		Example.Begin("Game");
		Assert.Contains("CocheIA/ruedaDI rotation (316.80, 0.00, 0.00)", Example.Do("wait 0.1"));
	}

	[Fact]
	public void TheAICarTakesItsTargetsXAndZAndHeadingAndKeepsItsHeight()
	{
		Example.Begin("Game");
		Transform target = StandIn.Objects.First(o => o.name == "target").transform;
		target.localPosition = new Vector3(10, 3, -20);
		target.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
		// The AI car copies the target's x, z and heading but keeps its own height of 0.5, not the
		// target's 3.
		Assert.Contains("CocheIA position (10.00, 0.50, -20.00) rotation (0.00, 90.00, 0.00)", Example.Do("wait 0.02"));
	}
}
