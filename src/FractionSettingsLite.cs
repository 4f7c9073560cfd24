/*
 * Keeps one faction's progression and resource totals on a scene object and refreshes its mineral
 * label. Awake restores state from PlayerPrefs keys built from "ST_ID", the ID and a field name,
 * but only once the global "FirstStart" key reads "false". Start runs next, resets the attack
 * count and checks the level, so the values it sets win over loaded ones. Update adds mineral_plus
 * to mineral once per second. Every Add method, like SetPoints, ends in SaveGame, which here only
 * refreshes the GUI through SetGuiElement.
 */
using System;
using UnityEngine;

public class FractionSettingsLite : MonoBehaviour
{
    /// <summary>
    /// Serializable so the Inspector can edit these per-category counts inline on the owning
    /// component.
    /// </summary>
    [Serializable]
    public class StatisticForEnemy
    {
        public int Unit;

        public int Car;

        public int Tank;

        public int Robot;

        public int Tower;

        public int Money;

        public int Mineral;

        public int Tech;
    }

    [Serializable]
    public class StatisticForMy
    {
        public int Unit;

        public int Car;

        public int Tank;

        public int Robot;

        public int Tower;

        public int Money;

        public int Mineral;

        public int Tech;
    }

    public Camera MainCam;

    public GameObject WindowsArmy;

    public int ID;

    public int ID_Land;

    public int PointFraction;

    public int PointFractionAll;

    public int NextLevelPointFraction;

    public Color fraction_color;

    public string Fraction_Name = string.Empty;

    public int LevelFraction = 1;

    public float count_attacks;

    public float MAX_count_attacks = 1f;

    public float remaining_attacks;

    public float food;

    public float energy;

    public float mineral;

    public float technology;

    public float money;

    public float food_plus;

    public float energy_plus;

    public int mineral_plus;

    public float technology_plus;

    public float money_plus;

    public int army_plus;

    public bool attac_union;

    public int Army = 5;

    public int Strong = 5;

    public GameObject FractPictures;

    /// <summary>
    /// Incremented once per SetResourcesSum call.
    /// </summary>
    private int counter;

    public GameObject TerrytoriOfCapyralFraction;

    public tk2dTextMesh LevelGui;

    public tk2dTextMesh PointGui;

    public tk2dTextMesh MineralsGui;

    public tk2dTextMesh TechnologyGui;

    public tk2dTextMesh GoldGui;

    public float precentWinMy;

    public float precentWinVrag;

    public Armys ArmyFraction;

    public Armys ArmyFraction_2;

    public Armys ArmyFraction_3;

    public Armys ArmyFraction_4;

    public Armys ArmyFraction_temp;

    /// <summary>
    /// Absolute Time.time at which Update next grants mineral_plus; Start and each grant push it
    /// one second ahead.
    /// </summary>
    public float TimeMineralPlus;

    public StatisticForEnemy StatEnemy;

    public StatisticForEnemy StatMy;

    public float SoundVolume;

    public tk2dTextMesh TSoundVolume;

    private void Awake()
    {
        // LandPartSettings.SaveGame writes this key as "false"; until then LoadGame is skipped and
        // Inspector defaults stay in place.
        if (PlayerPrefs.GetString("FirstStart") == "false")
        {
            LoadGame();
        }
    }

    private void Start()
    {
        // Runs after Awake's LoadGame, so the loaded count_attacks is replaced by LevelFraction +
        // 3.
        SetMoveCount();
        LevelChecking();
        TimeMineralPlus = Time.time + 1f;
    }

    private void Update()
    {
        // A timer check rather than a per-frame add, so income is one mineral_plus per second
        // whatever the frame rate; a long frame still grants only one step.
        if (TimeMineralPlus <= Time.time)
        {
            TimeMineralPlus = Time.time + 1f;
            AddPlayerMineral(mineral_plus);
        }
    }

    public void AddPlayerGold(int m)
    {
        money += m;
        SaveGame();
    }

    public void AddPlayerMineral(int m)
    {
        mineral += m;
        SaveGame();
    }

    public void AddPlayerTechnology(int m)
    {
        technology += m;
        SaveGame();
    }

    public void SetSoundVolume()
    {
        // Toggles between off (0) and a fixed 0.5; any positive stored value counts as on.
        if (SoundVolume > 0f)
        {
            SoundVolume = 0f;
            TSoundVolume.text = "OFF";
        }
        else if (SoundVolume <= 0f)
        {
            SoundVolume = 0.5f;
            TSoundVolume.text = "ON";
        }
        AudioListener.volume = SoundVolume;
        TSoundVolume.Commit();
        // Written under the same key LoadGame reads, where 0.5 is the fallback when the key is
        // missing.
        PlayerPrefs.SetFloat("ST_ID" + ID.ToString() + "Sound", SoundVolume);
    }

    public void SaveGame()
    {
        SetGuiElement();
    }

    private void LoadGame()
    {
        SoundVolume = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "Sound", 0.5f);
        if (SoundVolume > 0f)
        {
            TSoundVolume.text = "ON";
        }
        else
        {
            TSoundVolume.text = "OFF";
        }
        AudioListener.volume = SoundVolume;
        // Int reads pass the current field as fallback, so Inspector values survive a missing key;
        // the float and Army reads below pass none and yield 0 when absent.
        PointFractionAll = PlayerPrefs.GetInt("ST_ID" + ID.ToString() + "PointFractionAll", PointFractionAll);
        LevelFraction = PlayerPrefs.GetInt("ST_ID" + ID.ToString() + "LevelFraction", LevelFraction);
        PointFraction = PlayerPrefs.GetInt("ST_ID" + ID.ToString() + "PointFraction", PointFraction);
        NextLevelPointFraction = PlayerPrefs.GetInt("ST_ID" + ID.ToString() + "NextLevelPointFraction", NextLevelPointFraction);
        count_attacks = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "count_attacks");
        MAX_count_attacks = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "MAX_count_attacks");
        Army = PlayerPrefs.GetInt("ST_ID" + ID.ToString() + "Army");
        remaining_attacks = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "remaining_attacks");
        food = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "food");
        energy = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "energy");
        mineral = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "mineral");
        technology = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "technology");
        money = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "money");
        food_plus = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "food_plus");
        energy_plus = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "energy_plus");
        mineral_plus = (int)mineral;
        technology_plus = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "technology_plus");
        money_plus = PlayerPrefs.GetFloat("ST_ID" + ID.ToString() + "money_plus");
        army_plus = PlayerPrefs.GetInt("ST_ID" + ID.ToString() + "army_plus");
        SetGuiElement();
    }

    public void SetMoveCount()
    {
        // Example: LevelFraction 2 gives 5 attacks.
        count_attacks = 0f;
        count_attacks = LevelFraction + 3;
    }

    private void SetResourcesSum()
    {
        food += food_plus;
        energy += energy_plus;
        mineral += mineral_plus;
        technology += technology_plus;
        money += money_plus;
        int armyUpkeep = 0;
        // Sums upkeep over unit slots 0 to 11, so ArmyFraction.Unit must hold at least 12 entries
        // or the indexing throws.
        for (int i = 0; i <= 11; i++)
        {
            armyUpkeep += ArmyFraction.Unit[i].maintenances.Army * ArmyFraction.Unit[i].CountUnits;
        }
        // Army is recomputed from scratch on each call, not accumulated: income army_plus minus
        // total upkeep, which can go negative.
        Army = army_plus - armyUpkeep;
        counter++;
    }

    public void SetArmySum()
    {
    }

    private void LevelChecking()
    {
        // The threshold grows cubically: level 1 needs (1*2*3 + 30)*100 = 3600 points, level 2
        // needs (24 + 60)*100 = 8400.
        NextLevelPointFraction = (LevelFraction * (LevelFraction + 1) * (LevelFraction + 2) + 30 * LevelFraction) * 100;
        // At most one level per call. PointFraction resets to 0, so surplus points past the
        // threshold are dropped, while PointFractionAll keeps the running total.
        if (PointFraction >= NextLevelPointFraction)
        {
            PointFraction = 0;
            LevelFraction++;
            MAX_count_attacks++;
        }
        // Level 16 is the cap; zeroing the threshold and points freezes progress there.
        if (LevelFraction >= 16)
        {
            LevelFraction = 16;
            NextLevelPointFraction = 0;
            PointFraction = 0;
        }
    }

    public void SetPoints(int point)
    {
        PointFraction += point;
        PointFractionAll += point;
        LevelChecking();
        SaveGame();
    }

    public void ShowWindowsArmy()
    {
        // Exact float comparison on x: only a window sitting at exactly 582 is moved to 5820; any
        // other position returns it to 582.
        if (WindowsArmy.transform.position.x == 582f)
        {
            WindowsArmy.transform.position = new Vector3(5820f, 665f, 703f);
        }
        else
        {
            WindowsArmy.transform.position = new Vector3(582f, 665f, 703f);
        }
    }

    public void SetGuiElement()
    {
        // Rounded up, so 12.2 minerals shows as 13.
        MineralsGui.text = Mathf.CeilToInt(mineral).ToString();
        MineralsGui.Commit();
    }
}
