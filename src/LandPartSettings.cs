/*
 * Represents one territory on the strategy map, holding its resource values, its owning faction
 * (Fract) and any capture in progress by another faction (FractAtack). Start either restores the
 * land from PlayerPrefs keys prefixed "LPS_ID" plus ID_Land, or on a first run copies base
 * resources into current ones. It then counts one capture move down, resolves neighbour
 * components, spawns a resource icon and tints the sprite with the owner's colour. While
 * AtackEnemy is set, Update blends the tint between owner and attacker, and NumberMovesDelivery
 * counts moves until ownership passes. LoadGame also applies the last battle result stored under
 * global keys, then clears them; OnDestroy saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class LandPartSettings : MonoBehaviour
{
    public int ID_Land;

    public string Name_Land = string.Empty;

    public bool capital;

    public bool water;

    public bool Base_food_b;

    public bool Base_energy_b;

    public bool Base_mineral_b;

    public bool Base_technology_b;

    /// <summary>
    /// Award_Money, Award_mineral and Award_technology are paid to "Fraction_1" when LoadGame finds
    /// a won battle for this land; LoadGame also overwrites Award_mineral.
    /// </summary>
    public int Award_food = 1000;

    public int Award_energy = 500;

    public int Award_mineral = 200;

    public int Award_technology = 200;

    public int Award_Money = 100;

    public float food;

    public float energy;

    public float mineral;

    public float technology;

    public float army;

    public float MoneyNalog = 50f;

    /// <summary>
    /// Base_* are starting values; SetBaseSumResources copies them into the Now_* fields on a first
    /// run.
    /// </summary>
    public float Base_food = 1000f;

    public float Base_energy = 500f;

    public float Base_mineral = 200f;

    public float Base_technology = 200f;

    public float Base_MoneyNalog = 100f;

    public float Base_Army = 2f;

    public float Now_food = 1000f;

    public float Now_energy = 500f;

    public float Now_mineral = 200f;

    public float Now_technology = 200f;

    public float Now_Money = 200f;

    public float Now_Army = 100f;

    public int Level_Terrytory;

    /// <summary>
    /// Neighbour objects set in the Inspector. Start appends each one's LandPartSettings to
    /// border_area_LPS, adding null for any object without that component.
    /// </summary>
    public GameObject[] border_area;

    public List<LandPartSettings> border_area_LPS = new List<LandPartSettings>();

    public FractionSettings Fract;

    public GameObject rich_territory_em;

    public GameObject capital_em;

    public GameObject food_em;

    public GameObject money_em;

    public GameObject mineral_em;

    public GameObject energy_em;

    public GameObject technology_em;

    public GameObject IconThisResource;

    /// <summary>
    /// Copies of the global PlayerAtackFaction, PlayerAtackLand and PlayerAtackStatus keys, which
    /// LoadGame reads to decide who owns this land after a battle.
    /// </summary>
    public int PlayerAtackFaction;

    public int PlayerAtackLand;

    public string PlayerAtackStatus;

    public FractionSettings FractAtack;

    /// <summary>
    /// True while FractAtack is capturing this land; drives the colour blend in Update and the move
    /// countdown.
    /// </summary>
    public bool AtackEnemy;

    public string SceneName = string.Empty;

    public tk2dSprite Abbility1;

    public tk2dSprite Abbility2;

    public tk2dSprite Abbility3;

    public tk2dSprite Abbility4;

    public tk2dSprite Abbility5;

    public tk2dSprite Abbility6;

    public tk2dSprite Abbility7;

    public tk2dSprite Abbility8;

    public tk2dSprite Abbility9;

    public tk2dSprite Abbility10;

    public tk2dSprite Abbility11;

    public tk2dSprite Abbility12;

    public tk2dSprite Abbility13;

    public tk2dSprite Abbility14;

    public tk2dSprite Abbility15;

    public tk2dSprite Abbility16;

    public tk2dSprite Abbility17;

    public tk2dSprite Abbility18;

    public tk2dSprite Abbility19;

    public tk2dSprite Abbility20;

    public float TradePrecent = 1f;

    public float TPAllowanceTerritory = 0.1f;

    /// <summary>
    /// Moves left before FractAtack takes the land. It resets to 3 after a transfer and is set to
    /// 10 on load when no capture is running.
    /// </summary>
    public int NumberMovesDelivery = 3;

    public Color lerpedColor = Color.white;

    public float timelerp = 0.01f;

    public bool lerpUp = true;

    public int LevelDifficulty = 1;

    public tk2dTextMesh TAtackCount;

    public GameObject OAtackCount;

    private void Awake()
    {
        // Looks the child up by a path through this object's name. If found, the counter text mesh
        // is cached and the counter is hidden until SetArmyAttack shows it.
        OAtackCount = GameObject.Find(gameObject.name + "/ArmyLandAttack");
        if (OAtackCount != null)
        {
            TAtackCount = GameObject.Find(gameObject.name + "/ArmyLandAttack/TextMesh").GetComponent<tk2dTextMesh>();
            OAtackCount.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        // Saving on destroy means leaving the scene writes every land's state, including the
        // "FirstStart" flag that switches later starts to loading.
        SaveGame();
    }

    private void Start()
    {
        // First run (key missing or not "false"): start from base resources instead of saved
        // values.
        if (PlayerPrefs.GetString("FirstStart") == "false")
        {
            LoadGame();
        }
        else
        {
            SetBaseSumResources();
            SumLevelUp();
        }
        // Called on every Start, so each scene load counts as one move of a running capture. It
        // runs after loading so the restored AtackEnemy and count apply.
        NumberMovesDeliveryMinus();
        foreach (GameObject area in border_area)
        {
            border_area_LPS.Add(area.GetComponent<LandPartSettings>());
        }
        // Icons depend on Level_Terrytory, so this must follow LoadGame, which may recalculate it
        // for the capital.
        SetIconsDependingResource();
        SetColors();
        if (Fract.PlayerControl)
        {
            gameObject.GetComponent<tk2dSprite>().color = Fract.fraction_color;
        }
        // Called last so the counter reflects any transfer just made by NumberMovesDeliveryMinus.
        SetArmyAttack();
    }

    public void SetArmyAttack()
    {
        if (AtackEnemy)
        {
            if (OAtackCount != null)
            {
                OAtackCount.gameObject.SetActive(true);
                TAtackCount.text = NumberMovesDelivery.ToString();
                TAtackCount.Commit();
            }
        }
        else if (OAtackCount != null)
        {
            OAtackCount.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // Nothing to animate unless a capture is under way; FractAtack must be set whenever
        // AtackEnemy is true.
        if (!AtackEnemy)
        {
            return;
        }
        // Steps 0.01 per frame and reverses at 0 and 1, so a full swing takes about 100 frames and
        // depends on frame rate.
        if (lerpUp)
        {
            timelerp += 0.01f;
        }
        else
        {
            timelerp -= 0.01f;
        }
        if (timelerp >= 1f)
        {
            lerpUp = false;
        }
        if (timelerp <= 0f)
        {
            lerpUp = true;
        }
        // Color.Lerp clamps t, so a slight overshoot past 0 or 1 still gives the pure owner or
        // attacker colour.
        lerpedColor = Color.Lerp(Fract.fraction_color, FractAtack.fraction_color, timelerp);
        gameObject.GetComponent<tk2dSprite>().color = lerpedColor;
    }

    public void NumberMovesDeliveryMinus()
    {
        if (AtackEnemy)
        {
            Debug.Log("NumberMovesDelivery*********************************************************************");
            // Example: starting from 3, the third call reaches 0 and hands the land to FractAtack,
            // then the counter goes back to 3.
            NumberMovesDelivery--;
            if (NumberMovesDelivery <= 0)
            {
                AtackEnemy = false;
                Fract = FractAtack;
                gameObject.GetComponent<tk2dSprite>().color = Fract.fraction_color;
                NumberMovesDelivery = 3;
            }
        }
    }

    public void SaveGame()
    {
        // The bare key, with no suffix, holds the owning faction's ID, which LoadGame turns back
        // into the "Fraction_" object.
        PlayerPrefs.SetInt("LPS_ID" + ID_Land.ToString(), Fract.ID);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "food", food);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "energy", energy);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "mineral", mineral);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "technology", technology);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "MoneyNalog", MoneyNalog);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "army", army);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Base_food", Base_food);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Base_energy", Base_energy);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Base_mineral", Base_mineral);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Base_technology", Base_technology);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Base_MoneyNalog", Base_MoneyNalog);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Base_Army", Base_Army);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Now_food", Now_food);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Now_energy", Now_energy);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Now_mineral", Now_mineral);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Now_technology", Now_technology);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Now_Army", Now_Army);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "Now_Money", Now_Money);
        PlayerPrefs.SetInt("LPS_ID" + ID_Land.ToString() + "Level_Terrytory", Level_Terrytory);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "TradePrecent", TradePrecent);
        PlayerPrefs.SetFloat("LPS_ID" + ID_Land.ToString() + "TPAllowanceTerritory", TPAllowanceTerritory);
        PlayerPrefs.SetInt("LPS_ID" + ID_Land.ToString() + "NumberMovesDelivery", NumberMovesDelivery);
        // FractAtack is written only during a capture, and LoadGame reads it only when the saved
        // AtackEnemy flag is 1.
        if (AtackEnemy)
        {
            PlayerPrefs.SetInt("LPS_ID" + ID_Land.ToString() + "FractAtack", FractAtack.ID);
            PlayerPrefs.SetInt("LPS_ID" + ID_Land.ToString() + "AtackEnemy", 1);
        }
        else
        {
            // Resets only the in-memory count; the value written above is unaffected.
            NumberMovesDelivery = 3;
            PlayerPrefs.SetInt("LPS_ID" + ID_Land.ToString() + "AtackEnemy", 0);
        }
        // Marks that saved data exists, so later Start and Awake calls here and in
        // FractionSettingsLite load instead of initialising.
        PlayerPrefs.SetString("FirstStart", "false");
    }

    private void LoadGame()
    {
        int ownerId = PlayerPrefs.GetInt("LPS_ID" + ID_Land.ToString());
        // Needs a scene object named "Fraction_" plus the saved ID; if none exists, Find returns
        // null and GetComponent then throws.
        Fract = GameObject.Find("Fraction_" + ownerId.ToString()).GetComponent<FractionSettings>();
        food = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "food", 0f);
        energy = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "energy", 0f);
        mineral = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "mineral", 0f);
        technology = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "technology", 0f);
        MoneyNalog = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "MoneyNalog", 0f);
        army = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "army", 0f);
        Award_mineral = (int)mineral;
        Base_food = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Base_food", 0f);
        Base_energy = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Base_energy", 0f);
        Base_mineral = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Base_mineral", 0f);
        Base_technology = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Base_technology", 0f);
        Base_MoneyNalog = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Base_MoneyNalog", 0f);
        // Unlike the reads around it, Base_Army, Level_Terrytory, TradePrecent and
        // TPAllowanceTerritory pass no default, which for PlayerPrefs still means 0 when a key is
        // missing.
        Base_Army = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Base_Army");
        Now_food = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Now_food", 0f);
        Now_energy = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Now_energy", 0f);
        Now_mineral = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Now_mineral", 0f);
        Now_technology = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Now_technology", 0f);
        Now_Army = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Now_Army", 0f);
        Now_Money = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "Now_Money", 0f);
        Level_Terrytory = PlayerPrefs.GetInt("LPS_ID" + ID_Land.ToString() + "Level_Terrytory");
        // Faction 1's capital takes its rank from that faction's level: 1 gives 1, 2–6 give 2,
        // 7–12 give 3, 13–16 give 4, and 17 or more give 5. For example, level 8 gives rank 3.
        // Other lands keep the saved value.
        if (capital && Fract.ID == 1)
        {
            if (Fract.LevelFraction == 1)
            {
                Level_Terrytory = 1;
            }
            if (Fract.LevelFraction >= 2 && Fract.LevelFraction <= 6)
            {
                Level_Terrytory = 2;
            }
            if (Fract.LevelFraction >= 7 && Fract.LevelFraction <= 12)
            {
                Level_Terrytory = 3;
            }
            if (Fract.LevelFraction >= 13 && Fract.LevelFraction <= 16)
            {
                Level_Terrytory = 4;
            }
            if (Fract.LevelFraction >= 17)
            {
                Level_Terrytory = 5;
            }
        }
        TradePrecent = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "TradePrecent");
        TPAllowanceTerritory = PlayerPrefs.GetFloat("LPS_ID" + ID_Land.ToString() + "TPAllowanceTerritory");
        PlayerAtackFaction = PlayerPrefs.GetInt("PlayerAtackFaction");
        PlayerAtackLand = PlayerPrefs.GetInt("PlayerAtackLand");
        PlayerAtackStatus = PlayerPrefs.GetString("PlayerAtackStatus");
        NumberMovesDelivery = PlayerPrefs.GetInt("LPS_ID" + ID_Land.ToString() + "NumberMovesDelivery");
        if (PlayerPrefs.GetInt("LPS_ID" + ID_Land.ToString() + "AtackEnemy") == 1)
        {
            // Resumes a saved capture unless this land is the battle land with a status other than
            // "LostAtack"; the block below clears AtackEnemy for the battle land in any case.
            if (PlayerAtackLand != ID_Land || (PlayerAtackLand == ID_Land && PlayerAtackStatus == "LostAtack"))
            {
                AtackEnemy = true;
                FractAtack = GameObject.Find("Fraction_" + PlayerPrefs.GetInt("LPS_ID" + ID_Land.ToString() + "FractAtack").ToString()).GetComponent<FractionSettings>();
            }
        }
        else
        {
            // No capture running, so the counter starts at 10 and the attack marker is hidden.
            NumberMovesDelivery = 10;
            AtackEnemy = false;
            SetArmyAttack();
        }
        // Only the land named in the battle result applies it. The keys are then set to -100 and
        // "Neutral", so lands loaded afterwards match none.
        if (PlayerAtackLand == ID_Land)
        {
            // Shows that window only for lands 22, 32 and 24, while "Voited" is missing or still
            // "nos", the default used here.
            if (PlayerPrefs.GetString("Voited", "nos") == "nos" && (ID_Land == 22 || ID_Land == 32 || ID_Land == 24))
            {
                Fract.GUIControl.ShowWindowsVoited();
            }
            AtackEnemy = false;
            // Win: the land goes to "Fraction_1", which is paid the awards, and the WinnerCount
            // total goes up by one.
            if (PlayerAtackStatus == "WinAtack")
            {
                Fract = GameObject.Find("Fraction_1").GetComponent<FractionSettings>();
                Fract.AddPlayerGold(Award_Money);
                Fract.AddPlayerMineral(Award_mineral);
                Fract.AddPlayerTechnology(Award_technology);
                int winnerCount = PlayerPrefs.GetInt("WinnerCount", 0);
                winnerCount++;
                PlayerPrefs.SetInt("WinnerCount", winnerCount);
                Fract.SaveGame();
            }
            // Loss: the land goes to the faction stored in PlayerAtackFaction.
            if (PlayerAtackStatus == "LostAtack")
            {
                Fract = GameObject.Find("Fraction_" + PlayerAtackFaction.ToString()).GetComponent<FractionSettings>();
            }
            PlayerPrefs.SetInt("PlayerAtackFaction", -100);
            PlayerPrefs.SetInt("PlayerAtackLand", -100);
            PlayerPrefs.SetString("PlayerAtackStatus", "Neutral");
        }
    }

    public void SetBaseSumResources()
    {
        // Now_Army is not touched here, so it keeps its Inspector value.
        Now_food = Base_food;
        Now_energy = Base_energy;
        Now_mineral = Base_mineral;
        Now_technology = Base_technology;
        Now_Money = Base_MoneyNalog;
    }

    public void SumLevelUp()
    {
        Nalog_Change();
    }

    public void Nalog_DN()
    {
    }

    public void Nalog_UP()
    {
    }

    public void TradePrecentCalc()
    {
    }

    public void Nalog_Change()
    {
        TradePrecentCalc();
        SetCaptureSum();
    }

    public void SetColors()
    {
        gameObject.GetComponent<tk2dSprite>().color = Fract.fraction_color;
    }

    public void SetCaptureSum()
    {
    }

    private void SetIconsDependingResource()
    {
        // Each matching branch below instantiates its own icon 0.1 units toward negative z from
        // the land. IconThisResource keeps only the last one created, so with overlapping flags
        // the later branch holds the reference.
        if (!capital && !Base_food_b && !Base_energy_b && !Base_mineral_b && !Base_technology_b)
        {
            IconThisResource = Instantiate(money_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        if (capital)
        {
            IconThisResource = Instantiate(capital_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        if (Base_food_b)
        {
            IconThisResource = Instantiate(food_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        if (Base_energy_b)
        {
            IconThisResource = Instantiate(energy_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        if (Base_mineral_b)
        {
            IconThisResource = Instantiate(mineral_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        if (Base_technology_b)
        {
            IconThisResource = Instantiate(technology_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        // A non-capital with all four resource flags creates the rich-territory icon last, so that
        // icon becomes IconThisResource.
        if (!capital && Base_food_b && Base_energy_b && Base_mineral_b && Base_technology_b)
        {
            IconThisResource = Instantiate(rich_territory_em, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity) as GameObject;
        }
        // Ranks 2 to 5 switch on child "rang_1" to "rang_4"; for example, Level_Terrytory 3
        // enables "rang_2". Rank 1 or out-of-range values enable none.
        if (Level_Terrytory > 1 && Level_Terrytory <= 5 && IconThisResource != null)
        {
            IconThisResource.transform.FindChild("rang_" + (Level_Terrytory - 1).ToString()).active = true;
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Editor-only marker: a 20-unit sphere, green for mineral lands and yellow for the rest.
        if (!Base_mineral_b)
        {
            Gizmos.color = Color.yellow;
        }
        if (Base_mineral_b)
        {
            Gizmos.color = Color.green;
        }
        Gizmos.DrawSphere(transform.position, 20f);
    }
}
