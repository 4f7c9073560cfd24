using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: builds the scene named on the command line (battle or map), runs its frames
/// with no input, prints each text as it is committed and the state at the end, then quits the way
/// the engine does, which saves the PlayerPrefs.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "battle";
		Console.WriteLine("PlayerPrefs: {0} ({1})", PlayerPrefs.Path, PlayerPrefs.GetString("FirstStart") == "false" ? "a saved game" : "first start");
		tk2dTextMesh.Committed = t => Console.WriteLine("[{0,6:F1}] {1}/{2}: {3}", Time.time, t.transform.parent != null ? t.transform.parent.gameObject.name : "", t.gameObject.name, t.shown);
		if (scene == "battle")
		{
			Scenes.Battle();
			Host.Play();
			Host.Run(60);
			var f = GameObject.Find("Fraction_1").GetComponent<FractionSettingsLite>();
			var m = GameObject.Find("UnitManager").GetComponent<UnitManager>();
			var w = GameObject.Find("Main").GetComponent<WaveEnemy>();
			Console.WriteLine("Fraction_1: minerals {0}, money {1}", f.mineral, f.money);
			Console.WriteLine("waves {0}/{1}; buildings mine {2}, enemy {3}; units mine {4}, enemy {5}; result '{6}'", w.CountWave, w.SumCountWave - 1,
				string.Join(",", m.BuildMy.Select(b => b.name)), string.Join(",", m.BuildEnemy.Select(b => b.name)), m.allUnitsListMySolder.Count, m.allUnitsListEnemySolder.Count, w.TextResoult.shown);
		}
		else if (scene == "map")
		{
			Scenes.Map();
			Host.Play();
			Host.Run(5);
			foreach (var f in Enumerable.Range(1, 3).Select(i => GameObject.Find("Fraction_" + i).GetComponent<FractionSettings>()))
				Console.WriteLine("{0}: lands {1}, money {2}, minerals {3}, technology {4}", f.gameObject.name, f._LandParts.Count, f.money, f.mineral, f.technology);
			foreach (var l in Enumerable.Range(1, 5).Select(i => GameObject.Find("Land" + i).GetComponent<LandPartSettings>()))
				Console.WriteLine("{0}: owner {1}{2}", l.gameObject.name, l.Fract.gameObject.name, l.AtackEnemy ? ", attacked by " + l.FractAtack.gameObject.name : "");
		}
		else
		{
			Console.WriteLine("usage: battle | map");
			return 2;
		}
		Console.WriteLine("errors: {0}", Host.Errors.Count);
		Application.Quit();
		return Host.Errors.Count == 0 ? 0 : 1;
	}
}
