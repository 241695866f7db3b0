/*
 * Checks the title, menu, controls, settings and circuit-selection scenes: settings read at the
 * title, the scene each button or the back key leads to, toggling and saving or dropping settings,
 * and the money and records shown on circuit selection.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Title, main menu, controls, settings and circuit selection; and where each button
/// or the back key leads, in every scene.
/// </summary>
public class MenuTests
{
	public MenuTests()
	{
		PlayerPrefs.DeleteAll();
		GlobalVars.circuito = 1;
	}

	[Fact]
	public void TitleReadsTheSavedSettingsWithMissingOnesOn_ThenStartGoesToTheMenu()
	{
		// Only sound is saved, and as off; the absent vib and minimap keys read as on.
		PlayerPrefs.SetInt("sound", 0);
		Example.Begin("Principal");
		Assert.False(GlobalVars.sound);
		Assert.True(GlobalVars.vib);
		Assert.True(GlobalVars.minimap);
		Assert.StartsWith("== Menu ==", Example.Do("StartPulsado"));
	}

	[Theory]
	[InlineData("Menu", "goNewGame", "SelectionMode")]
	[InlineData("Menu", "goSettings", "Settings")]
	[InlineData("Menu", "goControls", "Controls")]
	[InlineData("Menu", "escape", "Principal")]
	[InlineData("Controls", "goBack", "Menu")]
	[InlineData("Controls", "escape", "Menu")]
	[InlineData("Settings", "escape", "Menu")]
	[InlineData("SelectionMode", "goBack", "Menu")]
	[InlineData("SelectionMode", "escape", "Menu")]
	[InlineData("TukSelection", "goBack", "SelectionMode")]
	[InlineData("TukSelection", "escape", "SelectionMode")]
	[InlineData("Game", "Exit", "Principal")]
	[InlineData("Game", "nextLevel", "SelectionMode")]
	public void ButtonOrBackKeyLeadsToItsScene(string scene, string command, string next)
	{
		Example.Begin(scene);
		// Each screen begins with a "== Scene ==" header, so the prefix names the scene the
		// command reached.
		Assert.StartsWith("== " + next + " ==", Example.Do(command));
	}

	[Fact]
	public void SettingsShowTheChoicesAndSaveWritesTheFlippedOnes()
	{
		GlobalVars.sound = GlobalVars.vib = GlobalVars.minimap = true;
		// The image names show each setting's state; each on command flips one of them.
		Assert.Contains("Canvas/sound [soundOn]\nCanvas/vib [vibraOn]", Example.Begin("Settings"));
		Example.Do("onSound");
		Example.Do("onMinimap");
		Assert.Contains("Canvas/sound [soundOff]\nCanvas/vib [vibraOff]", Example.Do("onVib"));
		Assert.StartsWith("== Menu ==", Example.Do("Save"));
		Assert.False(GlobalVars.sound || GlobalVars.vib || GlobalVars.minimap);
		// DeleteAll emptied the file earlier, so Save writes exactly these three keys in this
		// order.
		Assert.Equal(new[] { "sound=0", "vib=0", "minimap=0" }, File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void SettingsGoBackDropsTheChanges()
	{
		GlobalVars.sound = true;
		Example.Begin("Settings");
		Example.Do("onSound");
		Example.Do("goBack");
		Assert.True(GlobalVars.sound);
		// The -1 default comes back only when the key was never written.
		Assert.Equal(-1, PlayerPrefs.GetInt("sound", -1));
	}

	[Fact]
	public void SelectionShowsMoneyAndRecords_AndAvanzarPicksTheCircuit()
	{
		PlayerPrefs.SetInt("moneyTotal", 1500);
		PlayerPrefs.SetString("besttimecircuito1", "125.7");
		PlayerPrefs.SetString("bestpositioncircuito1", "2");
		PlayerPrefs.SetString("besttimecircuito2", "fast");
		string screen = Example.Begin("SelectionMode");
		Assert.Contains("Canvas/money \"1500$\"", screen);
		// 125.7 seconds shows as 02:05, which is 2 × 60 + 5 with the fraction dropped; the
		// non-numeric "fast" shows 00:00; circuit 3 has no record and stays empty.
		Assert.Contains("Canvas/BestTimeCircuit1 \"02:05\"\nCanvas/BestTimeCircuit2 \"00:00\"\nCanvas/BestTimeCircuit3 \"\"", screen);
		Assert.Contains("Canvas/BestPositionCircuit1 \"2º\"\nCanvas/BestPositionCircuit2 \"\"", screen);
		// Choosing circuit 2 opens the garage and stores the circuit number.
		Assert.StartsWith("== TukSelection ==", Example.Do("avanzar 2"));
		Assert.Equal(2, GlobalVars.circuito);
	}
}
