/*
 * Checks WaveEnemy in the battle scene: the wave countdown and counters, and how the battle is
 * decided and reported through PlayerPrefs. It also covers how waves are filled from the player's
 * level, the scene changes back to the map, and the battle tutorial that holds back the waves. The
 * last test checks FractionSettingsLite state loaded from PlayerPrefs. Time is advanced with
 * Host.Run, and results are read from the shown texts, Time.timeScale and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : SceneTest
{
	[Fact]
	public void WavesComeOnTheCountdownUntilTheBattleIsDecided()
	{
		Battle();
		var waves = Get<WaveEnemy>("Main");
		Assert.Equal("0/6", waves.TextCountWave.shown);
		Assert.Equal("2", waves.TextCountBuildFriend.shown);
		// After 8 seconds the first of 6 waves has come, with 2 enemies above z = 70, and the army
		// count follows the enemy list.
		Host.Run(8);
		Assert.Equal("1/6", waves.TextCountWave.shown);
		Assert.Equal(2, Manager.allUnitsListEnemySolder.Count(u => u.transform.position.z > 70));
		Assert.Equal(Manager.allUnitsListEnemySolder.Count.ToString(), waves.TextCountArmyEnemy.shown);
		// Within another 60 seconds the battle is lost: Defeat is shown, LostAtack is stored and
		// time stops.
		Host.Run(60);
		Assert.True(waves.DialogWindowsResalt.activeSelf);
		Assert.Equal("Defeat", waves.TextResoult.shown);
		Assert.Equal("LostAtack", PlayerPrefs.GetString("PlayerAtackStatus"));
		Assert.Equal("0", waves.TextCountBuildFriend.shown);
		Assert.Equal(Get<FractionSettingsLite>("Fraction_1").StatMy.Mineral.ToString(), waves.StatFriend.Mineral.shown);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void VictoryNeedsTheLastWaveAndNoEnemyBuilding()
	{
		Battle();
		var waves = Get<WaveEnemy>("Main");
		// With no enemy building left, the battle stays open until the last wave is reached.
		Manager.BuildEnemy.Clear();
		Host.Step();
		Assert.False(waves.DialogWindowsResalt.activeSelf);
		waves.CountWave = waves.SumCountWave - 1;
		Host.Step();
		Assert.Equal("Victory", waves.TextResoult.shown);
		Assert.Equal("WinAtack", PlayerPrefs.GetString("PlayerAtackStatus"));
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(5, 2)]
	[InlineData(9, 3)]
	[InlineData(14, 4)]
	public void WavesAreFilledByThePlayersLevel(int level, int slots)
	{
		Scenes.Battle();
		var waves = Get<WaveEnemy>("Main");
		Get<FractionSettingsLite>("Fraction_1").LevelFraction = level;
		// The conformity table is filled to 14 entries from its first one, and each wave gets 4
		// empty slots, so the level decides the filled count: 1 at level 1, up to 4 at level 14.
		waves.UnitLevelConformity = Enumerable.Repeat(waves.UnitLevelConformity[0], 14).ToArray();
		foreach (var wave in waves.Wave)
		{
			wave.Unit = new GameObject[4];
			wave.count = new int[4];
		}
		Host.Play();
		Host.Step();
		Assert.All(waves.Wave, w => Assert.Equal(slots, w.Unit.Count(u => u != null)));
		// Wave 8 gets a count of 2 for its first slot.
		Assert.Equal(2, waves.Wave[7].count[0]);
	}

	[Fact]
	public void LoadMapButtonsLeaveForTheMapWithTheSkipFlag()
	{
		Battle();
		// LoadMap goes to MainMap5 and sets the skip flag, while LoadMapMain goes to Main.
		GameObject.Find("Main").SendMessage("LoadMap");
		Assert.Equal("MainMap5", Application.loadedLevelName);
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorialBattle"));
		Assert.Null(GameObject.Find("Main"));
		Battle();
		GameObject.Find("Main").SendMessage("LoadMapMain");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void BattleTutorialRunsItsStepsThenStartsTheWaves()
	{
		var tutorial = Tutorial();
		// The tutorial pauses time at step 1, runs it from step 2 and pauses again at step 7. Its
		// last step stores the skip flag and enables the waves.
		Assert.True(tutorial.T1_1.activeSelf && !tutorial.T1_2.activeSelf);
		Assert.Equal(0, Time.timeScale);
		tutorial.SetTutorial();
		Assert.True(tutorial.T1_2.activeSelf && !tutorial.T1_1.activeSelf);
		Assert.Equal(1, Time.timeScale);
		for (int i = 0; i < 6; i++) tutorial.SetTutorial();
		Assert.True(tutorial.T1_7.activeSelf);
		Assert.Equal(0, Time.timeScale);
		tutorial.SetTutorial();
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorialBattle"));
		Assert.True(tutorial.WE.enabled);
		Assert.Equal(1, Time.timeScale);
		Host.Run(8);
		Assert.Equal("1/6", tutorial.WE.TextCountWave.shown);

		// Because the flag was stored earlier in this test, a second tutorial battle starts the
		// waves at once.
		tutorial = Tutorial();
		Assert.True(tutorial.WE.enabled);
		Assert.False(tutorial.T1_1.activeSelf);
	}

	[Fact]
	public void FractionLoadsItsSavedStateOnceFirstStartIsFalse()
	{
		// With FirstStart false, the fraction loads its ST_ID1 keys, and the saved 300 mineral
		// shows as 600 after a second.
		PlayerPrefs.SetString("FirstStart", "false");
		PlayerPrefs.SetFloat("ST_ID1mineral", 300);
		PlayerPrefs.SetInt("ST_ID1LevelFraction", 2);
		PlayerPrefs.SetFloat("ST_ID1Sound", 0);
		Battle();
		var fraction = Get<FractionSettingsLite>("Fraction_1");
		Assert.Equal(2, fraction.LevelFraction);
		Assert.Equal("OFF", fraction.TSoundVolume.text);
		Assert.Equal(0, AudioListener.volume);
		Host.Run(1);
		Assert.Equal(600, fraction.mineral);
		Assert.Equal("600", fraction.MineralsGui.shown);
		// Turning the sound back on stores 0.5.
		fraction.SetSoundVolume();
		Assert.Equal("ON", fraction.TSoundVolume.shown);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("ST_ID1Sound"));
		fraction.AddPlayerGold(10);
		fraction.AddPlayerTechnology(5);
		// A negative mineral amount is subtracted.
		fraction.AddPlayerMineral(-100);
		Assert.True(fraction.money == 10 && fraction.technology == 5 && fraction.mineral == 500);
		// 8400 points raise level 2 to 3 with nothing left over, while the total keeps all 8400.
		fraction.SetPoints(8400);
		Assert.True(fraction.LevelFraction == 3 && fraction.PointFraction == 0 && fraction.PointFractionAll == 8400);
		// ShowWindowsArmy switches the window between x = 5820 and x = 582.
		fraction.ShowWindowsArmy();
		Assert.Equal(5820, fraction.WindowsArmy.transform.position.x);
		fraction.ShowWindowsArmy();
		Assert.Equal(582, fraction.WindowsArmy.transform.position.x);
	}
}
