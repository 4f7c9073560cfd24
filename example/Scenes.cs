/*
 * Builds the battle and map scenes in code: it creates named objects, adds the scripts and assigns
 * the public fields they read. Obj, Node and Box make objects, child paths and colliders. Fill
 * walks a script's public fields by reflection and gives each still-null GameObject, tk2dTextMesh
 * or tk2dSprite field a blank child, leaving fields set earlier untouched. Battle and Map both
 * begin with Host.Reset, which leaves the host loading, so no script gets Awake until Host.Play
 * runs afterwards. Objects passed through Host.Prefab are templates that get no messages and that
 * Find does not see.
 */
using System;
using System.Linq;
using UnityEngine;
using Pathfinding;

/// <summary>
/// The scenes the editor would hold, built in code: the objects, components and field values the
/// scripts read. Placeholders (effects, icons, windows) are blank objects.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// x, y and z are world coordinates: the position is set before the parent, and setting the
	/// parent does not move the object.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>Builds the path "A/B/C" under root, reusing what is there.</summary>
	public static GameObject Node(Transform root, string path)
	{
		// Each name is looked up among the previous node's direct children and created only if
		// missing, so "Abilitys/Ability1" and then "Abilitys/Ability2" share one Abilitys object.
		foreach (string name in path.Split('/'))
			root = root.FindChild(name) ?? Obj(name, root).transform;
		return root.gameObject;
	}

	public static Collider Box(GameObject go, float size, bool trigger)
	{
		var c = go.AddComponent<Collider>();
		c.size = new Vector3(size, size, size);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>Each empty window, text mesh or sprite field, also in [Serializable] fields and arrays, gets a blank child.</summary>
	public static void Fill(object o, Transform parent)
	{
		// Arrays of engine objects are skipped, while elements of other arrays and nested
		// non-component class values are walked with the same parent, so every blank lands
		// directly under it.
		foreach (var f in o.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
		{
			object v = f.GetValue(o);
			Type t = f.FieldType;
			if (v == null && (t == typeof(GameObject) || t == typeof(tk2dTextMesh) || t == typeof(tk2dSprite)))
			{
				var go = Obj(f.Name, parent);
				// The child is named after the field; a GameObject field takes the child itself, a
				// text mesh or sprite field takes a new component on it.
				f.SetValue(o, t == typeof(GameObject) ? (object)go : go.AddComponent(t));
			}
			else if (v is Array a && !t.GetElementType().IsSubclassOf(typeof(UnityEngine.Object)))
				foreach (var e in a) Fill(e, parent);
			else if (v != null && t.IsClass && t.IsNested && !(v is Component))
				Fill(v, parent);
		}
	}

	/// <summary>
	/// The asset flag is set before the component is added, so Wake skips it; copies made by
	/// Object.Instantiate do not carry the flag and are live scene objects.
	/// </summary>
	static T Prefab<T>(string name) where T : Component
	{
		return Host.Prefab(new GameObject(name)).AddComponent<T>();
	}

	static Camera Camera(string name, string tag, float y)
	{
		var cam = Obj(name, null, 0, y, 0).AddComponent<Camera>();
		cam.gameObject.tag = tag;
		cam.orthographicSize = 60;
		return cam;
	}

	/// <summary>The unit of both sides: the spawner marks enemies.</summary>
	static UnitSettings Unit()
	{
		// One template serves every building and wave of both sides; as an asset, its own scripts
		// never get Awake or Start.
		var u = Prefab<UnitSettings>("UnitRed");
		GameObject go = u.gameObject;
		// Layer 9 is outside the Clicker's mask, which holds only the Ground's layer 8.
		go.layer = 9;
		go.tag = "my";
		Box(go, 2, true);
		go.AddComponent<AIAnimation>();
		go.AddComponent<Animation>();
		go.AddComponent<AIFollow>();
		go.AddComponent<ShotingInTarget>();
		go.AddComponent<RanksUnits>().Rank = new[] { new RanksUnits.RanksInfo { ID = 0 }, new RanksUnits.RanksInfo { ID = 1, assign = 5 } };
		go.AddComponent<Seeker>();
		go.AddComponent<Vehicle>();
		u.Count = 2;
		u.TypeUnit = UnitSettings.TypeUnits.Unit;
		u.HealthBarUnit = Obj("HealthBar", go.transform).transform;
		u.PanelSelect = Obj("PanelSelect", go.transform);
		u.PanelSelect.AddComponent<MeshRenderer>();
		u.PanelSelectRing = Obj("PanelSelectRing", go.transform);
		u.PanelSelectEnemy = new Material();
		u.DamageEffect = Prefab<Transform>("Explosion").gameObject;
		u.SmokeEffect = Obj("Smoke", go.transform);
		u.SmokeEffect.SetActive(false);
		return u;
	}

	/// <summary>A building that produces and can change side; its spawn points stand beside it.</summary>
	static PlantToUnit Building(string name, float x, float z, bool friend, PlantToUnit.TypeBuilds type, UnitSettings unit, GameObject effect)
	{
		var go = Obj(name, null, x, -15, z);
		Box(go, 10, true);
		var p = go.AddComponent<PlantToUnit>();
		p.TypeBuild = type;
		p.BuildFriend = friend;
		p.UnitBuild = p.UnitBuildEnemy = unit.gameObject;
		p.EffectBuild = effect;
		p.ResourceAmount = 2;
		// Spawn points sit 8 units to either side in world space: for the Base at x 0, they are at
		// x 8 and x -8.
		p.CreatePoint = new[] { Obj("CreatePoint1", go.transform, x + 8, -15, z), Obj("CreatePoint2", go.transform, x - 8, -15, z) };
		p.Rot = Obj("PlaneMy", go.transform).AddComponent<RotatePlane>();
		p.PlaneMy = p.Rot.gameObject;
		// Fill comes after the assignments above, so only fields still empty get blank children.
		Fill(p, go.transform);
		Fill(go.AddComponent<WorkBuildToNeutral>(), go.transform);
		return p;
	}

	/// <summary>A battle level: the base and a mine of the player, two enemy hangars, and six waves.</summary>
	public static void Battle(string level = "Battle1")
	{
		// Reset drops any earlier scene and its errors and restarts loading, so nothing built here
		// is woken before Host.Play.
		Host.Reset();
		Application.loadedLevelName = level;
		Camera main = Camera("MainCamera", "MainCamera", 50);
		main.gameObject.AddComponent<CameraDrag>();
		Fill(main.gameObject.AddComponent<TimeControls>(), main.transform);
		// MC is set by hand because Fill creates only GameObject, text mesh and sprite fields.
		main.GetComponent<TimeControls>().MC = main;
		Camera radar = Camera("Radar", "Radar", 200);
		radar.pixelRect = new Rect(Screen.width - 200, Screen.height - 200, 200, 200);
		var ui = Obj("GUI", null, 0, 100, 0);
		var ground = Obj("Ground", null, 0, -17, 0);
		ground.layer = 8;
		// The ground is reshaped to a flat 400 by 1 by 400 box at y -17, two units under the
		// buildings.
		Box(ground, 400, false).size = new Vector3(400, 1, 400);

		var fraction = Obj("Fraction_1").AddComponent<FractionSettingsLite>();
		fraction.ID = 1;
		fraction.mineral = 500;
		fraction.mineral_plus = 5;
		Fill(fraction, fraction.transform);
		// WindowsArmy exists only once Fill has made it, so it can be moved only after that call.
		fraction.WindowsArmy.transform.position = new Vector3(582, 665, 703);
		var manager = Obj("UnitManager").AddComponent<UnitManager>();
		manager.AutoPlay = true;
		Obj("Manager").AddComponent<SetTarget>();

		UnitSettings unit = Unit();
		GameObject effect = Prefab<Transform>("EffectBuild").gameObject;
		PlantToUnit home = Building("Base", 0, -60, true, PlantToUnit.TypeBuilds.HangarUnit, unit, effect);
		home.BaseBuild = true;
		// Overrides the ResourceAmount of 2 that Building sets; the mine below gets 20, and the
		// enemy hangars start with ResourceCountNow 10.
		home.ResourceAmount = 1;
		manager.BaseMy = home.gameObject;
		Building("MineMineral", -40, -30, true, PlantToUnit.TypeBuilds.MineMineral, unit, effect).ResourceAmount = 20;
		Building("HangarEnemy", 40, 50, false, PlantToUnit.TypeBuilds.HangarUnit, unit, effect).ResourceCountNow = 10;
		Building("HangarEnemy2", -40, 50, false, PlantToUnit.TypeBuilds.HangarUnit, unit, effect).ResourceCountNow = 10;

		var mine = Obj("GoldMine", null, 60, -15, -60).AddComponent<PlantWork>();
		mine.TypeBuild = PlantWork.TypeBuilds.MineGold;
		mine.EffectBuild = effect;
		mine.UnitBuild = unit.gameObject;
		mine.Rot = Obj("PlaneMy", mine.transform).AddComponent<RotatePlane>();
		mine.PlaneMy = mine.Rot.gameObject;
		Fill(mine, mine.transform);

		var main2 = Obj("Main");
		main2.AddComponent<AudioSource>();
		var waves = main2.AddComponent<WaveEnemy>();
		var side = Obj("SideNorth", null, 0, -15, 80);
		// Fifteen points along z 80 at x = i*4 - 28: i 0 gives -28, and i 14 gives 28.
		side.AddComponent<SpawnEnemy>().spawn = Enumerable.Range(0, 15).Select(i => Obj("Spawn" + i, side.transform, i * 4 - 28, -15, 80).transform).ToArray();
		waves.SideAttack = new[] { side };
		waves.EffectBuild = effect;
		waves.UnitLevelConformity = new[] { unit };
		// LevelMap + 7 waves, each with a one-slot Unit array holding null, a one-slot count of 0
		// and TimeWave 8.
		waves.Wave = Enumerable.Range(0, waves.LevelMap + 7).Select(i => new WaveEnemy.WaveEnemys { Unit = new GameObject[1], count = new int[1], TimeWave = 8 }).ToArray();
		Fill(waves, main2.transform);
		// The result window comes from Fill on the line above and starts hidden.
		waves.DialogWindowsResalt.SetActive(false);
		var tutorial = main2.AddComponent<TutorialManagerBattle>();
		tutorial.WE = waves;
		Fill(tutorial, main2.transform);

		var hero = Obj("Hero", null, 0, -15, -40);
		waves.Hero = hero.transform;
		var pickup = Obj("MedKit", null, 0, -15, -30);
		Box(pickup, 2, true);
		pickup.AddComponent<GetHP>();

		var clicker = ui.AddComponent<Clicker>();
		clicker.F1 = fraction;
		clicker.target = Obj("Target", ui.transform).transform;
		// Only bit 8 is set (value 256): the Ground's layer, not the units' layer 9.
		clicker.mask = 1 << 8;
		clicker.CLSelect = Color.green;
		// Five slots at cost 100: slots 0 and 1 hold 3 units, slots 2 to 4 hold none, and only
		// slot 0 is infinite.
		clicker.UnitSelectGamer = Enumerable.Range(0, 5).Select(i => new Clicker.UnitsSelectGamer { Unit = unit.gameObject, Cost = 100, Count = i < 2 ? 3 : 0, InfinityUnit = i == 0 }).ToArray();
		Fill(clicker, ui.transform);
		Fill(ui.AddComponent<GUIControlPanelBG>(), ui.transform);
		var build = ui.AddComponent<UnitsUIBuild>();
		build.UnitRed = unit.gameObject;
		build.target = clicker.target;
		Fill(ui.AddComponent<GetMemoryInfo>(), ui.transform);
		Fill(ui.AddComponent<SupportProject>(), ui.transform);
		var story = Obj("Story").AddComponent<TextHidden>();
		// Three lines of five seconds each; only the last has end set.
		story.TextHitorys = Enumerable.Range(0, 3).Select(i => new TextHidden.TextHitory { timeShow = 5, end = i == 2 }).ToArray();
		Fill(story, story.transform);
		// T_History exists because Fill walked the TextHitorys array; each line starts hidden.
		foreach (var line in story.TextHitorys) line.T_History.gameObject.SetActive(false);

		var slot = Obj("TurretSlot", null, 20, -15, -50);
		Box(slot, 4, false);
		var turret = slot.AddComponent<TurretBuyBattle>();
		turret.SB = Enumerable.Range(1, 2).Select(i => Obj("StudyBattle" + i, ui.transform).AddComponent<StudyBattle>()).ToArray();
		foreach (var panel in turret.SB) panel.gameObject.SetActive(false);
		Fill(turret, slot.transform);
	}

	/// <summary>The world map: the player (Fraction_1) and two AI fractions over five lands in a row.</summary>
	public static void Map()
	{
		Host.Reset();
		Application.loadedLevelName = "MainMap5";
		// Land1 to Land5 sit at x -40, -20, 0, 20 and 40.
		var lands = Enumerable.Range(1, 5).Select(i => Obj("Land" + i, null, i * 20 - 60, 0, 0)).ToArray();
		var fractions = Enumerable.Range(1, 3).Select(i => Obj("Fraction_" + i).AddComponent<FractionSettings>()).ToArray();
		var gui = Obj("GUIControlPanel");
		var panel = gui.AddComponent<GUIControlPanel>();
		Fill(panel, gui.transform);
		var control = gui.AddComponent<GUIControl>();
		Fill(control, gui.transform);
		// CloseAll walks only this array, so it hides only the army window.
		control.Windows = new[] { panel.WindowsArmy };
		// DWTalkFractions.Windows exists because AddComponent created the DialogTalkFractions
		// instance and Fill then recursed into it.
		foreach (var window in new[] { panel.WindowsMove, panel.WindowsBank, panel.WindowsNotArmy, panel.DWTalkFractions.Windows, control.WindowsVoited })
			window.SetActive(false);
		Camera main = Camera("MainCamera", "MainCamera", 50);
		var select = main.gameObject.AddComponent<SelectMapPart>();
		var tutorial = Obj("Tutorial").AddComponent<TutorialManager>();
		tutorial.gameObject.AddComponent<AudioSource>();
		Fill(tutorial, tutorial.transform);
		tutorial.GUIC = control;
		tutorial.SMP = select;

		string[] icons = { "capital", "money", "food", "energy", "mineral", "technology", "rich" };
		// Seven shared icon assets, each with hidden children rang_1 to rang_4.
		var icon = icons.ToDictionary(n => n, n => Host.Prefab(Obj(n + "_em")));
		foreach (var i in icon.Values)
			for (int r = 1; r <= 4; r++) Obj("rang_" + r, i.transform).SetActive(false);
		select.LandParts = lands.Select((go, i) =>
		{
			Box(go, 18, false);
			go.AddComponent<tk2dSprite>();
			Node(go.transform, "ArmyLandAttack/TextMesh").AddComponent<tk2dTextMesh>();
			var l = go.AddComponent<LandPartSettings>();
			l.ID_Land = i + 1;
			// Index 0 goes to Fraction_1, indexes 1 and 2 to Fraction_2, and 3 and 4 to
			// Fraction_3; with capitals at 0, 2 and 4, each fraction holds one.
			l.Fract = fractions[i == 0 ? 0 : i < 3 ? 1 : 2];
			l.capital = i == 0 || i == 2 || i == 4;
			l.Base_mineral_b = i == 1;
			l.Base_technology_b = i == 3;
			l.mineral = 100;
			l.technology = 50;
			l.army = 2;
			l.capital_em = icon["capital"];
			l.money_em = icon["money"];
			l.food_em = icon["food"];
			l.energy_em = icon["energy"];
			l.mineral_em = icon["mineral"];
			l.technology_em = icon["technology"];
			l.rich_territory_em = icon["rich"];
			return l;
		}).ToArray();
		// Each land borders only its neighbours in the row: Land1 borders Land2, and Land3 borders
		// Land2 and Land4.
		for (int i = 0; i < 5; i++)
			select.LandParts[i].border_area = lands.Where((go, j) => Math.Abs(i - j) == 1).ToArray();

		var army = Obj("Army_1").AddComponent<Armys>();
		army.Unit = new[] { new Armys.UnitArmy { maintenances = new Armys.Maintenance { Money = 100, Army = 1 } } };
		Color[] colors = { Color.blue, Color.red, Color.green };
		foreach (var f in fractions)
		{
			// Substring(9) drops "Fraction_", so "Fraction_2" gives ID 2, which picks colors[1].
			f.ID = int.Parse(f.gameObject.name.Substring(9));
			f.Fraction_Name = "Fraction " + f.ID;
			f.PlayerControl = f.ID == 1;
			f.fraction_color = colors[f.ID - 1];
			f.GlobalMapParts = select;
			f.TU = tutorial;
			// All three fractions share one army, whose single unit type costs 100 money and 1
			// army.
			f.ArmyFraction_temp = army;
			// One status entry for each of the other two fractions.
			f.StatusFractions = fractions.Where(o => o != f).Select(o => new FractionSettings.StatusFraction { fract = o }).ToArray();
			Fill(f, f.transform);
		}
		tutorial.PlayerFractions = fractions[0];

		var info = Obj("InfoUnit");
		info.AddComponent<WindowsInfo>().Ability = Enumerable.Range(1, 3).Select(i => Node(info.transform, "Abilitys/Ability" + i)).ToArray();
		foreach (var block in new[] { "BlockMineral", "BlockTech", "BlockMoney" })
			Node(info.transform, "Button_Buy_Update/Button_Struct_" + block);

		var structs = Obj("UpdateStructAll").AddComponent<UpdateStructAll>();
		// Fill gives each entry the Opened and Closed children that UpdateStart toggles.
		structs.MustOpen_Sctruct_s = new[] { Obj("Research1", structs.transform).AddComponent<Scrutinizing>() };
		structs.MustOpen_ArmyUnit_s = new[] { Obj("ArmyUnit1", structs.transform).AddComponent<ArmyUnit>() };
		Fill(structs.MustOpen_Sctruct_s[0], structs.transform);
		Fill(structs.MustOpen_ArmyUnit_s[0], structs.transform);
	}
}
