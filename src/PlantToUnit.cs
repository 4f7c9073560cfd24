/*
 * Runs a building's timed production. Awake pins the building to y -15, finds the fraction and the
 * unit manager, and applies level scaling; Start sets its layer and its own or enemy plane.
 * FixedUpdate counts Acq_Time_Show down. When the count passes zero, a mine credits the fraction's
 * resources and stats, or a hangar spawns units at CreatePoint; the count then resets and
 * ResourceAmount comes out of ResourceCountNow. When the stock runs out, a non-base building
 * unregisters and destroys itself.
 */
using UnityEngine;

public class PlantToUnit : MonoBehaviour {

	public int ID_Build;
	public TypeBuilds TypeBuild;
	public TypeCosts TypeCost;
	public UnitManager UnitsAll;
	public GameObject	UnitBuild;
	public GameObject	UnitBuildEnemy;
	public GameObject	EffectBuild;
	public GameObject	PlaneEnemy;
	public GameObject	PlaneMy;
	public RotatePlane	Rot;
	public enum TypeBuilds
	{
		MineGoldNeutral,
		MineMineralNeutral,
		MineTechnologyNeutral,
		MineGold,
		MineMineral,
		MineTechnology,
		barrackFree,
		barrackUnit,
		HangarCar,
		HangarTank,
		HangarUnit
	}

	public enum TypeCosts
	{
		Money,
		Technology,
		Minerals,
		Army,
	}
	

	public FractionSettingsLite Fract;

	public enum TypeUnits_n
	{
		Tank,
		Air,
		Unit,
		Car,
		Robot,
		Tower
	}

	public bool BuildFriend = true;

	public float Acq_Time = 5;        

	public float boost = 1f;

	public float Acq_Time_Show;

	public tk2dTextMesh Acq_Time_Text;

	private float TimeSecond;

	public GameObject[] CreatePoint;

	public int	ResourceCountWas=1500;
	public int	ResourceCountNow=1500;
	public int	ResourceAmount=10;

	public tk2dTextMesh ResourceText;

	public int	LevelPlant = 1;

	public bool BaseBuild = false;
	
	
	void Awake () 
	{
		transform.position = new Vector3(transform.position.x,-15,transform.position.z);
		Fract = GameObject.Find("Fraction_1").GetComponent<FractionSettingsLite>();
		UnitsAll = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		SetLevel();
		
		Acq_Time_Show = Acq_Time;
		Acq_Time_Text.text = Acq_Time_Show.ToString();
		Acq_Time_Text.Commit();
	}

	void Start ()
	{
		LoadSettings();
	}
	
	public void SaveSettings ()
	{

	}

	public void LoadSettings ()
	{
		if(BuildFriend == true)
		{
			// Friendly buildings go on layer 22 with PlaneMy shown; others go on layer 0 with
			// PlaneEnemy shown.
			gameObject.layer = 22;
			PlaneEnemy.SetActive(false);
			PlaneMy.SetActive(true);
		}else
		{
			gameObject.layer = 0;
			PlaneMy.SetActive(false);
			PlaneEnemy.SetActive(true);
		}
	}

	void SetLevel ()
	{
		switch(TypeBuild.ToString())
		{
		case "MineGold":
			// Only MineGold scales: a ResourceAmount of 10 at LevelPlant 1 becomes 10*(1+1) = 20.
			// Awake calls this once; another call would multiply the amount again.
			ResourceAmount = ResourceAmount*(LevelPlant+1);
			break;
		case "HangarUnit":

			break;
		default:
			break;
		}
	}

	void SetResource ()
	{

	}

	void FixedUpdate ()
	{		
		if(ResourceCountNow >= 0)
		{
			if(Time.time > TimeSecond)
			{					
				if(Rot != null)
				{
					// Spin speed falls as boost grows: boost 1 gives (4-3.5)*10 = 5, and boost 0.5
					// gives 22.5, truncated to 22.
					Rot.Speed = (int)((4f - boost*3.5f) * 10);
				}

				Acq_Time_Text.text = Acq_Time_Show.ToString();
				Acq_Time_Text.Commit();
				
				// The next tick comes boost seconds later, so boost is the number of seconds per
				// countdown step.
				TimeSecond = (Time.time + boost);	            
				Acq_Time_Show = Acq_Time_Show - 1f;
				
				if(BuildFriend == true)
				{
					Acq_Time_Text.color = Color.green;	        
				}else
				{
					Acq_Time_Text.color = Color.red;
				}
			}

			// With Acq_Time 5 the label shows 5, 4 and so on down to 0. The tick after 0 drops the
			// value to -1, which triggers production in the same frame, so one cycle is Acq_Time+1
			// ticks.
			if(Acq_Time_Show == -1)
			{						
				Instantiate(EffectBuild,new Vector3(transform.position.x,10,transform.position.z),Quaternion.identity);
				GameObject Fant;
				
				switch(TypeBuild.ToString())
				{
				case "MineGold":
					if(BuildFriend == true)
					{
						Fract.money += ResourceAmount;
						Fract.SetGuiElement();
						Fract.StatMy.Money += ResourceAmount;
					}else
					{
						Fract.StatEnemy.Money += ResourceAmount;
					}
					break;
					
				case "MineMineral":
					if(BuildFriend == true)
					{
						Fract.mineral += ResourceAmount;
						Fract.SetGuiElement();
						Fract.StatMy.Mineral += ResourceAmount;
					}else
					{
						Fract.StatEnemy.Mineral += ResourceAmount;
					}
					break;
				case "MineTechnology":
					if(BuildFriend == true)
					{
						Fract.technology += ResourceAmount;
						Fract.SetGuiElement();
						Fract.StatMy.Tech += ResourceAmount;
					}else
					{		
						Fract.StatEnemy.Tech += ResourceAmount;
					}
					break;
				case "HangarUnit":
					if(BuildFriend == true)
					{
						gameObject.layer = 22;
						// One unit is spawned per CreatePoint index up to ResourceAmount-1, so
						// CreatePoint needs at least ResourceAmount entries. Here only enemy
						// spawns get their UnitSettings changed.
						for(int i=0; i<= ResourceAmount-1; i++)
						{
							Fant = Instantiate(UnitBuild, new Vector3(CreatePoint[i].transform.position.x,-15,CreatePoint[i].transform.position.z),Quaternion.identity) as GameObject; 
						}
					}else
					{
						gameObject.layer = 0;
						for(int i=0; i<= ResourceAmount-1; i++)
						{
							Fant = Instantiate(UnitBuildEnemy, new Vector3(CreatePoint[i].transform.position.x,-15,CreatePoint[i].transform.position.z),Quaternion.identity) as GameObject; 
							Fant.GetComponent<UnitSettings>().FriendlyUnit = BuildFriend;
							Fant.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
						}
					}
					break;
				default:				
					break;
				}

				Acq_Time_Show = Acq_Time;
				SetResource();		
				
				// Each cycle draws ResourceAmount from the stock; 1500 at 10 per cycle lasts 150
				// cycles.
				ResourceCountNow -=ResourceAmount;
			}

			if(ResourceCountNow <= 0)
			{
				// Base buildings stay even when their stock is used up.
				if(!BaseBuild)
				{
					UnitsAll.DelBuild(this.gameObject,BuildFriend);
					Destroy(this.gameObject);
				}
			}
		}
	}

	void OnDrawGizmos ()
	{
		if(!BuildFriend)
		{       
			Gizmos.color = Color.blue;
		}else
		{   
			Gizmos.color = Color.red;
		}
		
		Gizmos.DrawWireSphere(transform.position,30);
	}
}
