/*
 * Holds a battle unit's health, side, type and ability setup, and drives its behaviour each
 * physics step. Start caches components and scene managers, loads studied-ability flags from
 * PlayerPrefs, registers the unit with UnitManager and stops its pathing. FixedUpdate then picks
 * movement targets for enemy units, and for friendly non-hero units under auto-play, by chasing
 * the nearest building of the right kind. DamageUnit applies ricochet and armour, updates the
 * health bar, and on death records statistics, spawns effects and unregisters the unit. SetAbility
 * removes the unit in exchange for a group of spawned prefab units, charging money only when the
 * unit is friendly.
 */
using System;
using UnityEngine;
using Pathfinding;
using tk2dRuntime.TileMap;

public class UnitSettings : MonoBehaviour
{
    /// <summary>
    /// Start replaces this with the component on the scene object named Fraction_1, so an inspector
    /// value does not carry into play.
    /// </summary>
    public FractionSettingsLite fractInfo;
	public GameObject SpawnPoint;
    public int BattleIndex;
	public int BlockLevel;
    public enum TypeUnits 
    { 
        Tank,
        Air,
        Unit,
        Car,
        Robot,
		Tower
    }
    public enum TypeCosts
    {
        Money,
        Tech,
        Minerals
    }
	public int TimeArrival = 60;
	public TypeCosts TypeCost;
	public int Count = 60;
	public int Cost;

	public TutorialManagerBattle	TMB;
	public bool TutorialSelect = false;

	public Vehicle ThisVehicle;
	public bool FriendlyUnit = true;
	public float HP = 100;
	/// <summary>
	/// Set on the first lethal hit, so later hits cannot repeat the death handling or the
	/// statistics.
	/// </summary>
	private bool die;
	public Material PanelSelectEnemy;
	public GameObject PanelSelect;
	public GameObject PanelSelectRing;
	public int ID;
	public bool ClearBattleGameType;
	public bool Hero;
	public GameObject DamageEffect;
	public GameObject SmokeEffect;
	public GameObject[] DamageEffectDecol;
	public Armys ArmyToUnit;
	public bool DestroyInfoToArmy = true;
	public Transform HealthBarUnit;
	public MeshRenderer Ranks;
	public GameObject NeutralPlatformActivate;
	
	public tk2dButton ability;
    public tk2dButton ability2;
    public tk2dButton ability3;
	public tk2dSprite abilitySprite;
    public tk2dSprite abilitySprite2;
    public tk2dSprite abilitySprite3;
    public GameObject abilitySet;
    public GameObject abilitySet2;
    public GameObject abilitySet3;
	public bool abilityStudy = false;
	public bool abilityStudy2 = false;
	public bool abilityStudy3 = false;
    UnitManager UnitManagerScript;
	public ShotingInTarget SIT;
	public AIFollow AIF;
    public SetTarget ST;
	public WaveEnemy WE;

	private Seeker Seek;
	public string Name_Research = string.Empty;


	private AIAnimation AC;
	private float damagReal;
	/// <summary>
	/// A percentage that DamageUnit divides by 100, so the default 0.95 removes less than one
	/// percent of each hit.
	/// </summary>
	public float Armor = 0.95f;
	/// <summary>
	/// Start overwrites this with HP, making it the unit's starting health and the full mark for
	/// the health bar and the smoke threshold.
	/// </summary>
	public float StartHP = 100;
	Vector3 pos;
	public TypeUnits TypeUnit;
    public int abilityStudyC = 1;
	public int abilityStudyC2 = 1;
	public int abilityStudyC3 = 1;
	int count;
	public GameObject BuildNetralMinDist;
	public GameObject lastObject;
	/// <summary>
	/// Every nearest-building search shares this and resets it to 10000 first, so a building
	/// farther away than that is never chosen.
	/// </summary>
	float dist = 10000;
	float newDist;

	/// <summary>
	/// True while the unit heads for a chosen building. FixedUpdate clears it once lastObject is
	/// destroyed, which lets a new building be picked.
	/// </summary>
	public bool ZahvatBuild = false;
    public bool ZahvatBase = false;
	/// <summary>
	/// The score given to the fraction when this unit dies as an enemy; Start derives it from the
	/// starting health.
	/// </summary>
	public int point = 1;

	void Start() {

        // HP is cast to int before the integer division, so 100 gives 10 and 95.5 gives 95 / 10 =
        // 9. This runs before StartHP is copied.
        point = (int)HP / 10;

		WE = GameObject.Find("Main").GetComponent<WaveEnemy>();
        fractInfo = GameObject.Find("Fraction_1").GetComponent<FractionSettingsLite>();

		// A saved 1 under the key Abylity_<ID>_AbilityN marks ability N as studied; a missing key
		// reads as 0 and clears the flag.
		if(PlayerPrefs.GetInt("Abylity_" + ID.ToString() + "_Ability1", 0) == 1)
        {
            abilityStudy = true;
        }
        else
        {
            abilityStudy = false;
        }
        if(PlayerPrefs.GetInt("Abylity_" + ID.ToString() + "_Ability2", 0) == 1)
        {
            abilityStudy2 = true;
        }
        else
        {
            abilityStudy2 = false;
        }
        if(PlayerPrefs.GetInt("Abylity_" + ID.ToString() + "_Ability3", 0) == 1)
        {
            abilityStudy3 = true;
        }
        else
        {
            abilityStudy3 = false;
        }
		ThisVehicle = GetComponent<Vehicle>();
        UnitManagerScript = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		SIT =  GetComponent<ShotingInTarget>();
		AIF =  GetComponent<AIFollow>();
        AC = GetComponent<AIAnimation>();
		
		StartHP = HP;
		// The x scale is HP/StartHP/10, which is 0.1 at full health and shrinks in proportion as
		// health drops.
		HealthBarUnit.localScale = new Vector3(HP/StartHP/10,0.1540139f,0.005717756f);

		// Enemy units are retagged, get the enemy selection material and lose the selection ring.
		if (FriendlyUnit == false)
		{
			gameObject.tag = "enemy";
			PanelSelect.GetComponent<MeshRenderer>().material = PanelSelectEnemy;

			Destroy (PanelSelectRing);
		}
        
		ST = GameObject.Find("Manager").GetComponent<SetTarget>();
        Seek = GetComponent<Seeker>();

        // DelUnit and DelUnitSolder undo both registrations, on death or in DestroyUnit.
        UnitManagerScript.AddUnit(gameObject, FriendlyUnit);
        UnitManagerScript.AddUnitSolder(gameObject, FriendlyUnit);

		// The unit stays still until FixedUpdate or other code calls Resume.
		AIF.Stop ();
	}

	void AbilityOff(){}
	void SetSelectedUnit()
	{
			// Advances the tutorial only at step TB1_3, and only once, because TutorialSelect is
			// then cleared.
			if(TMB != null && TutorialSelect && TMB.ID_Tutorial == "TB1_3")
			{
				TMB.SetTutorial();
				TutorialSelect = false;
			}
	}

	void FixedUpdate () {

		// In Unity a destroyed target compares equal to null, so this frees the unit to pick a new
		// building.
		if(ZahvatBuild && lastObject == null)
		{
			ZahvatBuild = false;
		}

		if(!FriendlyUnit)
		{
				// In clear-battle mode enemies get a new random point near the hero every physics
				// step. Integer Random.Range excludes its upper bound, so the x and z offsets run
				// from -30 to 29, at height -15.
				if(WE.ClearBatlleGameType)
				{
					 pos.x = WE.Hero.position.x + UnityEngine.Random.Range( -30, 30);
                     pos.y = - 15;
                     pos.z = WE.Hero.position.z + UnityEngine.Random.Range( -30, 30);
					 AIF.target = pos;
					 AIF.Resume();
				}
				else
				{
					// Once the last wave has come, enemies switch to the player's base for good,
					// since ZahvatBase is never reset.
					if(!ZahvatBase && WE.CountWave + 1 == WE.SumCountWave)
					{
						AIF.Resume();
						ZahvatBase = true;
						if(TypeUnit != TypeUnits.Tower && !AC.shoot)
						{
							AIF.target = UnitManagerScript.BaseMy.transform.position;
						};
					}
					else
					{
						// Enemies choose the nearest neutral building other than the one they last
						// targeted, and only while enemy soldiers are registered.
						if(!ZahvatBuild && !ZahvatBase && UnitManagerScript.BuildNeutral.Count != 0 && UnitManagerScript.allUnitsListEnemySolder.Count != 0)
						{
							 dist = 10000;
								foreach (GameObject t in UnitManagerScript.BuildNeutral)
							  {
								  if(t != null)
									{
										  newDist = Vector3.Distance(transform.position, t.transform.position);
									  }
							   
							   // The lastObject check keeps the unit from being sent again to the
							   // building it just went for.
							   if(newDist < dist && lastObject != t && t != null)
								{
							     dist = newDist;
							     BuildNetralMinDist = t;
								}
							 }
							 // If nothing qualifies, BuildNetralMinDist still holds the previous
							 // choice, so the unit can be sent back to it; with none, no target is set.
							 lastObject = BuildNetralMinDist;
							ZahvatBuild = true;
					     AIF.Resume();
							// Towers, and units whose animation reports shooting, keep their
							// current path target, although the capture flag is still set.
							if(TypeUnit != TypeUnits.Tower && !AC.shoot && lastObject != null)
							{
					     AIF.target = lastObject.transform.position; 
							}
						}
						// When no neutral buildings remain, enemies go for the nearest of the
						// player's buildings instead.
						if(!ZahvatBuild && !ZahvatBase && UnitManagerScript.BuildMy.Count != 0 && UnitManagerScript.BuildNeutral.Count == 0 )
						{
							dist = 10000;
								foreach (GameObject t in UnitManagerScript.BuildMy)
							  {
								  if(t != null)
									{
										  newDist = Vector3.Distance(transform.position, t.transform.position);
									  }
							   
							   if(newDist < dist && lastObject != t && t != null)
								{
							     dist = newDist;
							     BuildNetralMinDist = t;
								}
							 }
						lastObject = BuildNetralMinDist;
						ZahvatBuild = true;
					    AIF.Resume();
							if(TypeUnit != TypeUnits.Tower && !AC.shoot && lastObject != null)
							{
					     AIF.target = lastObject.transform.position;
							}
						}
					}
				}
		}
		// Auto-play steers friendly units other than the hero with the same nearest-building
		// logic, but does not check whether they are shooting.
		if(UnitManagerScript.AutoPlay && FriendlyUnit && !Hero)
		{
					// This only sets a target and does not call Resume; a building search below
					// can overwrite it in the same step.
					if(WE.ClearBatlleGameType && SpawnPoint != null)
					{
						 pos.x = SpawnPoint.transform.position.x;
                         pos.y = -15;
                         pos.z = SpawnPoint.transform.position.z;
						 AIF.target = pos;
					}

						if(!ZahvatBuild && !ZahvatBase && UnitManagerScript.BuildNeutral.Count != 0 && UnitManagerScript.allUnitsListMySolder.Count != 0)
						{
							    dist = 10000;
								foreach (GameObject t in UnitManagerScript.BuildNeutral)
							  {
								  if(t != null)
									{
									   newDist = Vector3.Distance(transform.position, t.transform.position);
									  }
							   if(newDist < dist && lastObject != t && t != null)
								   {
							        dist = newDist;
							        BuildNetralMinDist = t;
								   }
							  }
							lastObject = BuildNetralMinDist;
							 ZahvatBuild = true;
					         AIF.Resume();
							if(TypeUnit != TypeUnits.Tower && lastObject != null)
							{
					        AIF.target = lastObject.transform.position; 
							}
						
						}

						   if(!ZahvatBuild && !ZahvatBase)
						   {
								// && binds tighter than ||, so this means (enemy buildings exist
								// and no neutral ones remain) or no friendly soldiers are
								// registered.
								if(UnitManagerScript.BuildEnemy.Count != 0 && UnitManagerScript.BuildNeutral.Count == 0 || UnitManagerScript.allUnitsListMySolder.Count == 0)
								{
							   dist = 10000;
								foreach (GameObject t in UnitManagerScript.BuildEnemy)
							  {
								  if(t != null)
									{
									   newDist = Vector3.Distance(transform.position, t.transform.position);
									  }
							   if(newDist < dist && lastObject != t && t != null)
								   {
							        dist = newDist;
							        BuildNetralMinDist = t;
								   }
							  }
							  lastObject = BuildNetralMinDist;
							  ZahvatBuild = true;
					          AIF.Resume();
								if(TypeUnit != TypeUnits.Tower && lastObject != null)
								{
					             AIF.target = lastObject.transform.position;
								}
								}
						   }
		}
	}
   

	/// <summary>
	/// Returns true only for the hit that kills the unit; misses, survivable hits and hits after
	/// death return false.
	/// </summary>
	public bool DamageUnit(float damage, int ricochet, Vector3 PosShooter)
	{
		if(SIT.Target == null)
		{
		}
		// Integer Random.Range(0, 100) gives 0 to 99, so a ricochet of 20 lets 79 of 100 rolls
		// through and a ricochet of 99 or more blocks every hit.
		if(UnityEngine.Random.Range(0, 100) > ricochet)
		{
		// With damage 100 and Armor 0.95 this deals 100 - 0.95 = 99.05. The clamp below stops a
		// negative Armor from raising the damage.
		damagReal = damage- (damage * (Armor / 100f));
		if(damagReal > damage)
		{
			damagReal = damage;
		}
		HP = HP - damagReal;
		
		HealthBarUnit.localScale = new Vector3((HP/StartHP)/10, 0.1540139f, 0.005717756f);
	    	
		// Smoke turns on below 70% of starting health and is not turned off here.
		if(HP < StartHP * 0.7f)
		{
			if(SmokeEffect != null)
			{
			SmokeEffect.SetActive(true);
			}
		}
		
		
		// Death needs HP below zero; a hit that leaves exactly 0 keeps the unit alive.
		if(HP < 0 && !die)
		{
			// Only enemy deaths while fractInfo.ID is 1 go to StatEnemy and award points. Every
			// other death counts in StatMy, including enemy deaths under another fraction ID.
			// Robot and Air deaths are not counted.
			if(fractInfo.ID == 1 && !FriendlyUnit)
			{
				Debug.Log ("Enemy DEAD");
				if(TypeUnit == TypeUnits.Unit)
				{
				fractInfo.StatEnemy.Unit ++;
				}
				if(TypeUnit == TypeUnits.Car)
				{
				fractInfo.StatEnemy.Car ++;
				}
				if(TypeUnit == TypeUnits.Tank)
				{
				fractInfo.StatEnemy.Tank ++;
				}
				if(TypeUnit == TypeUnits.Tower)
				{
				fractInfo.StatEnemy.Tower ++;
				}
					fractInfo.SetPoints(point);
			} else {
				if(TypeUnit == TypeUnits.Unit)
				{
				fractInfo.StatMy.Unit ++;
				}
				if(TypeUnit == TypeUnits.Car)
				{
				fractInfo.StatMy.Car ++;
				}
				if(TypeUnit == TypeUnits.Tank)
				{
				fractInfo.StatMy.Tank ++;
				}
				if(TypeUnit == TypeUnits.Tower)
				{
				fractInfo.StatMy.Tower ++;
				}
			}
			
			die = true;
			Instantiate (DamageEffect, transform.position, Quaternion.Euler(270, 155,0));
			
			// A unit with a neutral platform reveals the platform instead of leaving a random
			// wreck decal at height -16 with a random yaw.
			if(NeutralPlatformActivate != null)
			{
				NeutralPlatformActivate.SetActive(true);
			}
			else
			{
			if(DamageEffectDecol.Length != 0)
			{
				Instantiate(DamageEffectDecol[UnityEngine.Random.Range(0, DamageEffectDecol.Length)], new Vector3(transform.position.x, -16f, transform.position.z), Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0));
			}
			}

			// Robot, Tank and Car share the explosion sound; Air and Tower play none.
			if(TypeUnit == TypeUnits.Unit)
			{ 
				SoundManager.PlaySFX("Unit_Die", false, 0f, 1f, 1f, transform.position, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			}
			if(TypeUnit == TypeUnits.Robot)
			{
				SoundManager.PlaySFX("Explosion Tank 1", false, 0f, 1f, 1f, transform.position, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			}
			if(TypeUnit == TypeUnits.Tank)
			{
				SoundManager.PlaySFX("Explosion Tank 1", false, 0f, 1f, 1f, transform.position, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			}
			if(TypeUnit == TypeUnits.Car)
			{
				SoundManager.PlaySFX("Explosion Tank 1", false, 0f, 1f, 1f, transform.position, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			}

			UnitManagerScript.DelUnit(gameObject, FriendlyUnit);
            UnitManagerScript.DelUnitSolder(gameObject, FriendlyUnit);
        	
			// Heroes and clear-battle units stay in the scene after death, and a clear-battle
			// hero's death ends the battle through WE.Resoult(0).
			if(!ClearBattleGameType && !Hero)
			{
				Destroy(gameObject);
			}

			if(ClearBattleGameType && Hero)
			{
				WE.Resoult(0);
			}
			
			return true;
			
		}
		
		}
			
		return false;
    }
    /// <summary>
    /// The argument is ignored; the unit's shooting target is cleared in every case.
    /// </summary>
    public void RemoveTarget(UnitSettings t)
    {

        SIT.Target = null;
    }

    /// <summary>
    /// Unregistering before destroying stops UnitManager's lists from holding the removed unit.
    /// </summary>
    public void DestroyUnit()
    {
        UnitManagerScript.DelUnit(gameObject, FriendlyUnit);
        UnitManagerScript.DelUnitSolder(gameObject, FriendlyUnit);
        Destroy(gameObject);
    }

    /// <summary>
    /// Abilities 1, 2 and 3 cost 50, 130 and 200 money for friendly units and nothing for enemies.
    /// Each check runs only when its prefab is set. The matching branch spends and saves the money,
    /// spawns the group and removes this unit.
    /// </summary>
    public void SetAbility(int a)
    {
		if(abilitySet != null)
		{
        // || has lower precedence, so this means (a is 1 and money is at least 50) or (the unit is
        // an enemy and a is 1).
        if(a == 1 && fractInfo.money - 50 >= 0 || !FriendlyUnit && a == 1)
        {
			if(FriendlyUnit)
			{
            fractInfo.money -= 50;
			fractInfo.SaveGame();
			}
            // The <= bound spawns abilityStudyC + 1 units, so the default of 1 gives two. Slots 2
            // and 3 use abilityStudyC2 and abilityStudyC3.
            for (int i = 0; i <= abilityStudyC; i++)
            {
                GameObject abilityUnit = Instantiate(abilitySet, new Vector3(transform.position.x, -15f, transform.position.z), Quaternion.identity) as GameObject;
                // Spawned units take this unit's side and have DestroyInfoToArmy cleared.
                abilityUnit.GetComponent<UnitSettings>().FriendlyUnit = FriendlyUnit;
				abilityUnit.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
            }
			if(FriendlyUnit)
			{
            AbilityOff();
			
				Instantiate(DamageEffect, transform.position, Quaternion.Euler(270, 155,0));
			}
			DestroyUnit();
        }
		}

		if(abilitySet2 != null)
		{
        if(a == 2 && fractInfo.money - 130 >= 0 || !FriendlyUnit && a == 2)
        {
			if(FriendlyUnit)
			{
            fractInfo.money -= 130;
			fractInfo.SaveGame();
			}
            for (int i = 0; i <= abilityStudyC2; i++)
            {
                GameObject ability = Instantiate(abilitySet2, new Vector3(transform.position.x, -15f, transform.position.z), Quaternion.identity) as GameObject;
                ability.GetComponent<UnitSettings>().FriendlyUnit = FriendlyUnit;
				ability.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
            }
			
			if(FriendlyUnit)
			{
            AbilityOff();
			
				Instantiate(DamageEffect, transform.position, Quaternion.Euler(270, 155,0));
			}
            DestroyUnit();
        }
		}

		if(abilitySet3 != null)
		{
        if(a == 3 && fractInfo.money - 200 >= 0 || !FriendlyUnit && a == 3)
        {
			if(FriendlyUnit)
			{
            fractInfo.money -= 200;
			fractInfo.SaveGame();
			}
            for (int i = 0; i <= abilityStudyC3; i++)
            {
                GameObject ability = Instantiate(abilitySet3, new Vector3(transform.position.x, -15f, transform.position.z), Quaternion.identity) as GameObject;
                ability.GetComponent<UnitSettings>().FriendlyUnit = FriendlyUnit;
				ability.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
            }
			
			if(FriendlyUnit)
			{
            AbilityOff();
			
				Instantiate(DamageEffect, transform.position, Quaternion.Euler(270, 155,0));
			}
            DestroyUnit();
        }
		}
    }
}
