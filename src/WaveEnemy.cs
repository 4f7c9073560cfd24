/*
 * Runs a timed battle against enemy waves and then shows its result screen. Start fills each
 * wave's unit slots from UnitLevelConformity according to the faction level in fractInfo. Update
 * then counts TimeCount down once per WaveRate seconds, and each time it reaches zero it calls
 * InstUnit to spawn the current wave at a randomly chosen attack side. Every frame, Update also
 * copies the UnitManager army and building counts into text meshes and checks for victory or
 * defeat. Either outcome ends in Resoult, which freezes time and fills the statistics dialog.
 */
using UnityEngine;

public class WaveEnemy : MonoBehaviour
{

    public GameObject Joy1;
    public GameObject Joy2;
    /// <summary>
    /// Start sets the wave total to LevelMap + 6, so with 1 the counter reads 0/6 and six waves are
    /// spawned.
    /// </summary>
    public int LevelMap = 1;
    public GameObject[] SideAttack;
    public GameObject DialogWindowsResalt;
    public GameObject EffectBuild;
    public bool ClearBatlleGameType;

    public Transform Hero;
    public tk2dTextMesh TextTime;
    public tk2dTextMesh TextCountWave;
    public int ID_Land;
    public int fractid;
    public tk2dTextMesh TextCountArmyEnemy;
    public tk2dTextMesh TextCountBuildEnemy;
    public tk2dTextMesh TextCountArmyFriend;
    public tk2dTextMesh TextCountBuildFriend;
    public tk2dTextMesh TextCountBuildNeutral;
    /// <summary>
    /// Seconds per countdown tick. With WaveRate 1 and TimeWave 30, the wave spawns on the 30th
    /// tick, about 29 seconds in, because the first tick fires on the first frame.
    /// </summary>
    public float WaveRate = 1;

    public int CountWave = 0;
    public int SumCountWave = 0;
    public int TimeCount = 0;

    /// <summary>
    /// Time.time at which the next countdown tick is due; because it starts at zero, the first tick
    /// fires on the first frame.
    /// </summary>
    private float nextWave;
    private UnitManager UnitManagerScript;

    /// <summary>
    /// A count of -1 never matches a list count, so Update writes every counter on its first frame
    /// and afterwards only when a count changes.
    /// </summary>
    private int lastArmyEnemy = -1;
    private int lastBuildEnemy = -1;
    private int lastArmyFriend = -1;
    private int lastBuildFriend = -1;
    private int lastBuildNeutral = -1;

    public FractionSettingsLite fractInfo;

    #region Level Conformity
    /// <summary>
    /// Pool that Start draws wave units from; each entry's Count is how many of that unit one slot
    /// spawns.
    /// </summary>
    public UnitSettings[] UnitLevelConformity;
    #endregion

    #region Stat
    private GameObject go;
    public tk2dTextMesh TextResoult;
    public StatEnemys StatEnemy;
    public StatFriends StatFriend;
    #endregion

    #region Wave Settings
    public WaveEnemys[] Wave;

    /// <summary>
    /// One wave: Unit and count are parallel arrays, so slot i spawns count[i] copies of Unit[i].
    /// TimeWave is the number of ticks counted down before this wave spawns.
    /// </summary>
    [System.Serializable]
    public class WaveEnemys
    {
        public GameObject[] Unit;
        public int[] count;
        public int TimeWave = 30;
    }
    #endregion

    #region Statistic
    /// <summary>
    /// Result-dialog text meshes for one side. Resoult assigns their text and then calls the commit
    /// method, because a tk2dTextMesh only shows changed text after Commit.
    /// </summary>
    [System.Serializable]
    public class StatEnemys
    {
        public tk2dTextMesh Unit;
        public tk2dTextMesh Car;
        public tk2dTextMesh Tank;
        public tk2dTextMesh Robot;
        public tk2dTextMesh Gold;
        public tk2dTextMesh Mineral;
        public tk2dTextMesh Tech;
        public void CommitTextEnemy()
        {
            Unit.Commit();
            Car.Commit();
            Tank.Commit();
            Robot.Commit();

            Gold.Commit();
            Mineral.Commit();
            Tech.Commit();
        }
    }

    [System.Serializable]
    public class StatFriends
    {
        public tk2dTextMesh Unit;
        public tk2dTextMesh Car;
        public tk2dTextMesh Tank;
        public tk2dTextMesh Robot;
        public tk2dTextMesh Gold;
        public tk2dTextMesh Mineral;
        public tk2dTextMesh Tech;
        public void CommitTextFriend()
        {
            Unit.Commit();
            Car.Commit();
            Tank.Commit();
            Robot.Commit();

            Gold.Commit();
            Mineral.Commit();
            Tech.Commit();
        }

    }
    #endregion

    #region Methods Private
    /// <summary>
    /// Loads the countdown for the wave at CountWave, so CountWave must be a valid Wave index when
    /// this is called.
    /// </summary>
    private void SetTimeCount()
    {
        TimeCount = Wave[CountWave].TimeWave;
    }

    private void InstUnit()
    {
                
        SoundManager.PlaySFX("Enemy", false, 0f, 1f, 1f, transform.position, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        
        // The side is picked once per call, so every unit of a wave arrives from the same side.
        int side = UnityEngine.Random.Range(0, SideAttack.Length);

        float randomX  = 0;
        float randomZ = 0;

        for (int i = 0; i <= Wave[CountWave].Unit.Length-1; i++)
        {
            if (Wave[CountWave].Unit[i] != null)
            {
                for (int j = 0; j <= Wave[CountWave].count[i]-1; j++)
                {
                    // Falls back to the first side, then to the hero's position, when the chosen
                    // side entry is empty. X and Z come from two separately drawn spawn points,
                    // whose indices run from 0 to 14, so each SpawnEnemy needs at least 15 spawn
                    // entries.
                    if (SideAttack[side] != null)
                    {
                        randomX = SideAttack[side].GetComponent<SpawnEnemy>().spawn[UnityEngine.Random.Range(0, 15)].gameObject.transform.position.x;
                        randomZ = SideAttack[side].GetComponent<SpawnEnemy>().spawn[UnityEngine.Random.Range(0, 15)].gameObject.transform.position.z;
                    }
                    else if (SideAttack[0] != null)
                    {
                        randomX = SideAttack[0].GetComponent<SpawnEnemy>().spawn[UnityEngine.Random.Range(0, 15)].gameObject.transform.position.x;
                        randomZ = SideAttack[0].GetComponent<SpawnEnemy>().spawn[UnityEngine.Random.Range(0, 15)].gameObject.transform.position.z;
                    }
                    else
                    {
                        randomX = Hero.position.x;
                        randomZ = Hero.position.z;
                    }

                    // Spawned units are marked as enemies and have DestroyInfoToArmy switched off.
                    go = Instantiate(Wave[CountWave].Unit[i], new Vector3(randomX, -15, randomZ), Quaternion.identity) as GameObject;
                    go.GetComponent<UnitSettings>().FriendlyUnit = false;
                    go.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
                }
            }
            // Places one build effect per slot at the last position drawn, so a null slot reuses
            // the previous slot's position.
            Instantiate(EffectBuild, new Vector3(randomX, -10,randomZ ), Quaternion.identity);
        }
    }
    #endregion

    #region Methods Enevt
    /// <summary>
    /// Finds the objects named Fraction_1 and UnitManager, which Start and Update depend on, so
    /// both must exist in the scene. It also keeps the screen awake and reads fractid from
    /// PlayerPrefs under a key built from ID_Land, defaulting to 0.
    /// </summary>
    void Awake()
    {
        SoundManager.SetVolumeMusic(0.3f); 

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        fractInfo = GameObject.Find("Fraction_1").GetComponent<FractionSettingsLite>();
        fractid = PlayerPrefs.GetInt("LPS_ID" + ID_Land.ToString(), 0);
        UnitManagerScript = GameObject.Find("UnitManager").GetComponent<UnitManager>();
    }

    void Start()
    {      
        int level = 0;
        SumCountWave = LevelMap + 6;

        // Maps faction level to unit slots per wave: 0–4 gives 1, 5–8 gives 2, 9–13 gives 3 and
        // 14–16 gives 4. Outside that range level stays 0 and the slots set in the inspector are
        // kept.
        if (fractInfo.LevelFraction >= 0 && fractInfo.LevelFraction <=4)
            level = 1;

        if (fractInfo.LevelFraction >= 5 && fractInfo.LevelFraction <= 8)
            level = 2;

        if (fractInfo.LevelFraction >= 9 && fractInfo.LevelFraction <= 13)
            level = 3;

        if (fractInfo.LevelFraction >= 14 && fractInfo.LevelFraction <= 16)
            level = 4;

        // Overwrites slots 0 to level-1 of waves 0 through SumCountWave, so Wave needs at least
        // SumCountWave + 1 entries, and every Unit and count array needs at least level entries.
        for (int h = 0; h <= SumCountWave; h++)
        {
            for (int g = 0; g <= level - 1; g++)
            {
                // The int overload of Random.Range excludes its upper bound, so with LevelFraction
                // 7 the index is drawn from 0 to 5.
                int unitIndex = UnityEngine.Random.Range(0, fractInfo.LevelFraction-1);
                Wave[h].Unit[g] = UnitLevelConformity[unitIndex].gameObject;
                Wave[h].count[g] = UnitLevelConformity[unitIndex].Count;
            }
        }

        // The displayed total is SumCountWave - 1, which is the number of waves that will spawn.
        TextCountWave.text = CountWave.ToString() + "/" + ((SumCountWave - 1).ToString());
        TextCountWave.Commit();
        SetTimeCount();
    }

    void Update()
    {
        // Ticking stops once CountWave reaches SumCountWave - 1.
        if (Time.time > nextWave && CountWave < (SumCountWave - 1))
        {
            nextWave = Time.time + WaveRate;
            TimeCount--;
            TextTime.text = TimeCount.ToString();
            TextTime.Commit();

            if (TimeCount == 0)
            {
                InstUnit();
                CountWave++;
                TextCountWave.text = CountWave.ToString() + "/" + ((SumCountWave - 1).ToString());
                TextCountWave.Commit();

                // Keeps SetTimeCount from indexing past the end of Wave after the last entry has
                // spawned.
                if (CountWave < Wave.Length)
                {
                    SetTimeCount();
                }
            }
        }

        if (UnitManagerScript.allUnitsListEnemySolder.Count != lastArmyEnemy)
        {
            TextCountArmyEnemy.text = UnitManagerScript.allUnitsListEnemySolder.Count.ToString();
            lastArmyEnemy = UnitManagerScript.allUnitsListEnemySolder.Count;
            TextCountArmyEnemy.Commit();
        }

        if (UnitManagerScript.BuildEnemy.Count != lastBuildEnemy)
        {
            TextCountBuildEnemy.text = UnitManagerScript.BuildEnemy.Count.ToString();
            lastBuildEnemy = UnitManagerScript.BuildEnemy.Count;
            TextCountBuildEnemy.Commit();
        }

        if (UnitManagerScript.allUnitsListMySolder.Count != lastArmyFriend)
        {
            TextCountArmyFriend.text = UnitManagerScript.allUnitsListMySolder.Count.ToString();
            lastArmyFriend = UnitManagerScript.allUnitsListMySolder.Count;
            TextCountArmyFriend.Commit();
        }

        if (UnitManagerScript.BuildMy.Count != lastBuildFriend)
        {
            TextCountBuildFriend.text = UnitManagerScript.BuildMy.Count.ToString();
            lastBuildFriend = UnitManagerScript.BuildMy.Count;
            TextCountBuildFriend.Commit();
        }

        if (UnitManagerScript.BuildNeutral.Count != lastBuildNeutral)
        {
            TextCountBuildNeutral.text = UnitManagerScript.BuildNeutral.Count.ToString();
            lastBuildNeutral = UnitManagerScript.BuildNeutral.Count;
            TextCountBuildNeutral.Commit();
        }

        // Victory needs all waves spawned and no enemy building left; defeat is only checked without
        // it. The checks repeat every frame, and Resoult fills the dialog only once.
        if ((CountWave + 1 == SumCountWave) && UnitManagerScript.BuildEnemy.Count == 0)
        {
            PlayerPrefs.SetString("PlayerAtackStatus", "WinAtack");
            Resoult(0);
        }
        else if ((UnitManagerScript.BuildMy.Count == 0))
        {
            PlayerPrefs.SetString("PlayerAtackStatus", "LostAtack");
            Resoult(0);
        }
    }
    #endregion

    #region Methods Public
    /// <summary>
    /// Both loaders store the skip flag for the battle tutorial before switching scenes.
    /// </summary>
    public void LoadMap()
    {
        PlayerPrefs.SetString("SkipTutorialBattle", "Skip");
        
            Application.LoadLevel("MainMap5");       
    }
    public void LoadMapMain()
    {
        PlayerPrefs.SetString("SkipTutorialBattle", "Skip");
        
            Application.LoadLevel("Main");        
    }

    /// <summary>
    /// Picks Victory or Defeat from the status Update has just written to PlayerPrefs, in Russian
    /// when that is the system language.
    /// </summary>
    public void Resoult(int quit)
    {
        // The active-dialog check means only the first call does anything, although Update calls
        // this every frame once a result is reached.
        if (!DialogWindowsResalt.activeSelf)
        {
            if (PlayerPrefs.GetString("PlayerAtackStatus") == "WinAtack")
            {
                if (Application.systemLanguage.ToString() == "Russian")
                {
                    TextResoult.text = "Победа";
                }
                else
                    TextResoult.text = "Victory";
            }
            else
            {
                if (Application.systemLanguage.ToString() == "Russian")
                {
                    TextResoult.text = "Поражение";
                }
                else
                    TextResoult.text = "Defeat";
            }

            // A timeScale of 0 stops Time.time, which also freezes the wave countdown in Update
            // while the dialog is open.
            Time.timeScale = 0;
            TextResoult.Commit();

            StatEnemy.Unit.text = fractInfo.StatEnemy.Unit.ToString();
            StatEnemy.Car.text = fractInfo.StatEnemy.Car.ToString();
            StatEnemy.Tank.text = fractInfo.StatEnemy.Tank.ToString();
            StatEnemy.Robot.text = fractInfo.StatEnemy.Robot.ToString();
            // The Gold meshes show each side's Money stat.
            StatEnemy.Gold.text = fractInfo.StatEnemy.Money.ToString();
            StatEnemy.Mineral.text = fractInfo.StatEnemy.Mineral.ToString();
            StatEnemy.Tech.text = fractInfo.StatEnemy.Tech.ToString();

            StatEnemy.CommitTextEnemy();

            StatFriend.Unit.text = fractInfo.StatMy.Unit.ToString();
            StatFriend.Car.text = fractInfo.StatMy.Car.ToString();
            StatFriend.Tank.text = fractInfo.StatMy.Tank.ToString();
            StatFriend.Robot.text = fractInfo.StatMy.Robot.ToString();
            StatFriend.Gold.text = fractInfo.StatMy.Money.ToString();
            StatFriend.Mineral.text = fractInfo.StatMy.Mineral.ToString();
            StatFriend.Tech.text = fractInfo.StatMy.Tech.ToString();

            StatFriend.CommitTextFriend();

            DialogWindowsResalt.SetActive(true);
        }
    }
    #endregion
}
