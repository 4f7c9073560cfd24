/*
 * Drives the battle scene's scripts through the engine stubs: each test builds a lone object or
 * the battle scene, advances it with Host.Step, Host.Run or SendMessage, and checks transforms,
 * label text, Time, PlayerPrefs and active flags. Input, LANG, SystemInfo and PlayerPrefs values
 * are set before the step or scene start that reads them, because the scripts pick them up at that
 * point. Tests that rebuild the scene several times reread the components each time, since the
 * earlier objects belong to the old scene.
 */
using System;
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

public class BattleTests : SceneTest
{
	[Fact]
	public void RotatePlaneTurnsAboutUpAtSpeedDegreesASecond()
	{
		var plane = new GameObject("Plane").AddComponent<RotatePlane>();
		Host.Play();
		// With the component as created, one second of play should turn the plane 20 degrees about
		// up; Quaternion.Angle allows 0.01 degree of rounding.
		Host.Run(1);
		Assert.True(Quaternion.Angle(Quaternion.AngleAxis(20, Vector3.up), plane.transform.rotation) < 0.01f);
	}

	[Fact]
	public void CreateUnitButtonPutsAUnitRedCopyAtTheTarget()
	{
		Battle();
		var gui = GameObject.Find("GUI");
		gui.GetComponent<UnitsUIBuild>().target.position = new Vector3(5, -15, 5);
		// The handler is reached by SendMessage, as a button click would be, and the new copy must
		// sit exactly on the target's position.
		gui.SendMessage("CreateUnit");
		Assert.Equal(new Vector3(5, -15, 5), GameObject.Find("UnitRed(Clone)").transform.position);
	}

	[Fact]
	public void OnlyTheHeroTakesTheHealthPickup()
	{
		Battle();
		UnitSettings other = Spawn(0, 0), hero = Spawn(10, 0);
		hero.Hero = true;
		Host.Step();
		other.HP = hero.HP = 30;
		// Stepping with a unit on the pickup's spot gives the trigger check a frame; the ordinary
		// unit keeps HP 30 and the MedKit stays.
		other.transform.position = new Vector3(0, -15, -30);
		Host.Step();
		Assert.Equal(30, other.HP);
		Assert.NotNull(GameObject.Find("MedKit"));
		// The hero on the same spot is healed from 30 to 100 and the MedKit object is gone.
		hero.transform.position = new Vector3(0, -15, -30);
		Host.Step();
		Assert.Equal(100, hero.HP);
		Assert.Null(GameObject.Find("MedKit"));
	}

	[Theory]
	[InlineData(2048, 0)]
	[InlineData(726, 1)]
	[InlineData(512, 3)]
	public void QualityLevelFollowsTheMachinesRam(int ram, int level)
	{
		// The SystemInfo fields are writable statics, so each case sets RAM before the scene
		// starts: 2048 MB expects level 0, 726 level 1 and 512 level 3; graphics memory is fixed
		// at 64 so the label text is known.
		SystemInfo.systemMemorySize = ram;
		SystemInfo.graphicsMemorySize = 64;
		Battle();
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		Assert.Equal("Video Memory = 64 RAM = " + ram, Get<GetMemoryInfo>("GUI").TextMesh.shown);
	}

	[Fact]
	public void SetRanksPicksTheRankWhoseAssignEqualsTheKills()
	{
		var go = new GameObject("Unit");
		var shooting = go.AddComponent<ShotingInTarget>();
		var ranks = go.AddComponent<RanksUnits>();
		ranks.Rank = new[] { new RanksUnits.RanksInfo { ID = 4 }, new RanksUnits.RanksInfo { ID = 7, assign = 5 } };
		// Five kills match the second entry's assign and give its ID 7; three match none and give
		// 0; once the ShotingInTarget on the same object has IDRanks 1, the same five kills give 1
		// rather than 7.
		Assert.Equal(7, ranks.SetRanks(5));
		Assert.Equal(0, ranks.SetRanks(3));
		shooting.IDRanks = 1;
		Assert.Equal(1, ranks.SetRanks(5));
	}

	static void Touch(TouchPhase phase, float dx)
	{
		// One touch is set for exactly one frame and then stepped, since Input is cleared after
		// every frame.
		Input.touches = new[] { new Touch { phase = phase, deltaPosition = new Vector2(dx, 0) } };
		Host.Step();
	}

	[Fact]
	public void DraggingPansTheCameraByEachFramesMovement()
	{
		Battle();
		Transform cam = GameObject.Find("MainCamera").transform;
		Touch(TouchPhase.Began, 0);
		Touch(TouchPhase.Moved, -50);
		Touch(TouchPhase.Moved, -50);
		// Two moves of -50 pixels leave the camera at x 2 and one more at 3, so each such move
		// shifts it one unit the opposite way and a new Began keeps earlier pans.
		Assert.Equal(2, cam.position.x, 3);
		Touch(TouchPhase.Began, 0);
		Touch(TouchPhase.Moved, -50);
		Assert.Equal(3, cam.position.x, 3);
	}

	[Fact]
	public void TimeControlsSetSpeedAndZoomAndLeavingRestoresSpeed()
	{
		Battle();
		var cam = GameObject.Find("MainCamera");
		tk2dTextMesh label = cam.GetComponent<TimeControls>().SpeedText;
		Assert.Equal("speed of the game 1x", label.shown);
		// The argument is a code rather than the scale itself: 15 gives a timeScale of 0.5, while
		// 2 gives the 2x label.
		cam.SendMessage("SetTime", 15);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("speed of the game 0.5x", label.shown);
		cam.SendMessage("SetTime", 2);
		Assert.Equal("speed of the game 2x", label.shown);
		// Zoom changes orthographicSize by the argument within limits: -100 stops at 25, +100
		// stops at 80, and -5 from 80 gives 75.
		cam.SendMessage("SetZoom", -100);
		Assert.Equal(25, cam.camera.orthographicSize);
		cam.SendMessage("SetZoom", 100);
		Assert.Equal(80, cam.camera.orthographicSize);
		cam.SendMessage("SetZoom", -5);
		Assert.Equal(75, cam.camera.orthographicSize);
		// Leaving the scene must put timeScale back to 1 after the 2x setting.
		Application.LoadLevel("MainMap5");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RussianSystemLanguageGivesRussianTexts()
	{
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		Battle();
		Assert.Equal("скорость игры 1x", Get<TimeControls>("MainCamera").SpeedText.shown);
		Assert.Equal("Поддержка проекта", Get<SupportProject>("GUI").THead.shown);
		// With the player's building list emptied, one step makes the wave script report defeat,
		// here in Russian.
		Manager.BuildMy.Clear();
		Host.Step();
		Assert.Equal("Поражение", Get<WaveEnemy>("Main").TextResoult.shown);
	}

	[Fact]
	public void TurretSlotOpensItsPanelsUntilTheTimeRunsOut()
	{
		Battle();
		var turret = Get<TurretBuyBattle>("TurretSlot");
		// A click on the slot opens every panel in SB aimed at this turret and turns the icon
		// green.
		Mouse(20, -50, true);
		Assert.All(turret.SB, sb => Assert.True(sb.gameObject.activeSelf && sb.SpawnOne == turret.gameObject));
		Assert.Equal(Color.green, turret.Icon.color);
		turret.SB[0].CallUnit = true;
		// Buying through panel 0 with CallUnit set clears SpawnOne on the other panel.
		turret.WhoBuy(turret.SB[0]);
		Assert.Null(turret.SB[1].SpawnOne);
		// After ten seconds all panels are closed, while the panel used keeps the turret as its
		// SpawnOne.
		Host.Run(10);
		Assert.All(turret.SB, sb => Assert.False(sb.gameObject.activeSelf));
		Assert.Same(turret.gameObject, turret.SB[0].SpawnOne);
		turret.SetIcon(3);
		Assert.Equal(3, turret.Icon.spriteId);
		Assert.Equal(Color.white, turret.Icon.color);
	}

	[Fact]
	public void EscapeAndButtonsToggleWindowsAndQuitSavesTheSkipFlag()
	{
		Scenes.Battle();
		var gui = GameObject.Find("GUI");
		var bg = gui.GetComponent<GUIControlPanelBG>();
		Time.timeScale = 0;
		// Host.Play comes only after timeScale is zeroed, and the first step must bring it back to
		// 1.
		Host.Play();
		Host.Step();
		Assert.False(bg.WindowsExit.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Input.keyUp = KeyCode.Escape;
		Host.Step();
		Assert.True(bg.WindowsExit.activeSelf);
		Assert.Equal(0, Time.timeScale);
		gui.SendMessage("ShowWindowsExit");
		Assert.False(bg.WindowsExit.activeSelf);
		Assert.Equal(1, Time.timeScale);
		gui.SendMessage("ShowQuest");
		Assert.False(bg.WindowsQuest.activeSelf);
		// Two ShowWindowsMerc calls in a row leave the window open; ShowWindowsToBank or CloseAll
		// shuts it.
		gui.SendMessage("ShowWindowsMerc");
		gui.SendMessage("ShowWindowsMerc");
		Assert.True(bg.WindowsMerc.activeSelf);
		gui.SendMessage("ShowWindowsToBank");
		Assert.False(bg.WindowsMerc.activeSelf);
		gui.SendMessage("ShowWindowsMerc");
		gui.SendMessage("CloseAll");
		Assert.False(bg.WindowsMerc.activeSelf);
		Application.Quit();
		// Reassigning Path drops the cached dictionary, so the next read comes from the file that
		// Quit saved.
		PlayerPrefs.Path = PlayerPrefs.Path;
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorialBattle"));
	}

	[Fact]
	public void StoryLinesShowInTurnAndTheEndLineSavesTheNextEpisode()
	{
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		Battle();
		var story = Get<TextHidden>("Story");
		Func<int, bool> shown = i => story.TextHitorys[i].T_History.gameObject.activeSelf;
		Assert.True(shown(0) && !shown(1));
		Host.Run(5.1f);
		Assert.True(!shown(0) && shown(1));
		Host.Run(10);
		Assert.False(shown(1) || shown(2));
		Assert.False(story.HistoryGO.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("HistoryEpisode"));

		PlayerPrefs.SetInt("HistoryEpisode", 0);
		Battle();
		// The lambda reads the captured variable story, so reassigning it makes shown check the
		// new scene's lines.
		story = Get<TextHidden>("Story");
		story.TextHitorys[0].end = true;
		Host.Run(5.1f);
		Assert.False(shown(0) || shown(1) || shown(2));
		Assert.Equal(1, story.GlobalHistory);
		Assert.Equal(1, PlayerPrefs.GetInt("HistoryEpisode"));

		// Episode 15, or an English LANG with episode 0, starts the scene without any Story
		// object.
		PlayerPrefs.SetInt("HistoryEpisode", 15);
		Battle();
		Assert.Null(GameObject.Find("Story"));
		PlayerPrefs.SetInt("HistoryEpisode", 0);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Battle();
		Assert.Null(GameObject.Find("Story"));
	}

	[Fact]
	public void UnitAnimationAndAudioFollowItsSpeed()
	{
		Battle();
		UnitSettings unit = Spawn(0, 0);
		Host.Run(1);
		Animation anim = unit.animation;
		Assert.True(anim.IsPlaying("Run"));
		var ai = unit.GetComponent<AIAnimation>();
		ai.runAudio = new GameObject("RunAudio").AddComponent<AudioSource>();
		ai.idleAudio = new GameObject("IdleAudio").AddComponent<AudioSource>();
		// At speed 0 the unit plays Idle and its idle sound; at 5 it switches to Run, starting the
		// run sound and stopping the idle one.
		ai.SetSpeed(0);
		Assert.True(anim.IsPlaying("Idle") && ai.idleAudio.isPlaying);
		ai.SetSpeed(5);
		Assert.True(anim.IsPlaying("Run") && ai.runAudio.isPlaying && !ai.idleAudio.isPlaying);
		ai.shoot = true;
		// With shoot set, speed 0 picks Idle_Shoot and starts the idle sound while the run sound
		// keeps playing.
		ai.SetSpeed(0);
		Assert.True(anim.IsPlaying("Idle_Shoot") && ai.runAudio.isPlaying && ai.idleAudio.isPlaying);
		// Moved to z 300, the next SetSpeed leaves no clip and neither sound playing.
		unit.transform.position = new Vector3(0, -15, 300);
		ai.SetSpeed(5);
		Assert.False(anim.IsPlaying("Idle_Shoot") || ai.runAudio.isPlaying || ai.idleAudio.isPlaying);
	}

	[Fact]
	public void SupportBonusIsGrantedOncePerIdAfterGoldWasBought()
	{
		PlayerPrefs.SetInt("AddPlayerGold", 500);
		PlayerPrefs.SetFloat("ST_ID1mineral", 100);
		Battle();
		var support = Get<SupportProject>("GUI");
		Assert.True(support.WindowSupport.activeSelf);
		Assert.Equal("Support the project ", support.THead.shown);
		// The bonus adds 10000 to the stored 100 minerals, leaves money at 1500 and technology at
		// 3000.
		Assert.Equal(10100, PlayerPrefs.GetFloat("ST_ID1mineral"));
		Assert.Equal(1500, PlayerPrefs.GetFloat("ST_ID1money"));
		Assert.Equal(3000, PlayerPrefs.GetFloat("ST_ID1technology"));
		support.OffWindows();
		Assert.False(support.WindowSupport.activeSelf);
		// Starting again with the same prefs neither reopens the window nor grants the minerals a
		// second time.
		Battle();
		Assert.False(Get<SupportProject>("GUI").WindowSupport.activeSelf);
		Assert.Equal(10100, PlayerPrefs.GetFloat("ST_ID1mineral"));
	}
}
