using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene at time 0, in English, with empty PlayerPrefs in a
/// temporary file and a seeded Random; it fails if a script threw in a message.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests", "prefs.json");
		PlayerPrefs.DeleteAll();
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		UnityEngine.Random.InitState(7);
		Host.Reset();
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	protected static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static UnitManager Manager { get { return Get<UnitManager>("UnitManager"); } }

	protected static void Battle(string level = "Battle1")
	{
		Scenes.Battle(level);
		Host.Play();
		Host.Step();
	}

	/// <summary>The battle in the "Tutorial" scene, whose waves wait for the tutorial.</summary>
	protected static TutorialManagerBattle Tutorial()
	{
		Scenes.Battle("Tutorial");
		var tutorial = Get<TutorialManagerBattle>("Main");
		tutorial.WE.enabled = false;
		Host.Play();
		Host.Step();
		return tutorial;
	}

	protected static void Map()
	{
		Scenes.Map();
		Host.Play();
		Host.Step();
	}

	/// <summary>One frame with the mouse pressed, or released, over the world point (x, z).</summary>
	protected static void Mouse(float x, float z, bool down = false)
	{
		Input.mousePosition = new Vector3(512 + x * 6.4f, 384 + z * 6.4f, 0);
		Input.mouseDown = down;
		Input.mouseUp = !down;
		Host.Step();
	}

	/// <summary>A copy of the battle's unit prefab, as the spawners make them.</summary>
	protected static UnitSettings Spawn(float x, float z, bool friendly = true)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(Get<UnitsUIBuild>("GUI").UnitRed, new Vector3(x, -15, z), Quaternion.identity);
		go.GetComponent<UnitSettings>().FriendlyUnit = friendly;
		return go.GetComponent<UnitSettings>();
	}
}
