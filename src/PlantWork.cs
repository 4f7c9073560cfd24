/*
 * Timed production building that does not destroy itself. Awake finds the fraction and the unit
 * manager, scales the output by level, shows the stock label and hides the other side's plane.
 * FixedUpdate steps Acq_Time_Show down every boost seconds. When it reaches -1, a friendly
 * MineGold adds money, lowers the stock, saves the game and updates the label, or a HangarUnit
 * spawns one unit at CreatePoint for either side; then the timer resets.
 */
using UnityEngine;

public class PlantWork : MonoBehaviour {

	public int ID_Build;
	public TypeBuilds TypeBuild;
	public TypeCosts TypeCost;
	public UnitManager UnitsAll;
	public GameObject	UnitBuild;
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

	public GameObject CreatePoint;

	public int	ResourceCountWas=1500;
	public int	ResourceCountNow=1500;
	public int	ResourceAmount=10;

	public tk2dTextMesh ResourceText;

	public int	LevelPlant = 1;

	
	
	void Awake () 
	{
		Fract = GameObject.Find("Fraction_1").GetComponent<FractionSettingsLite>();
		SetLevel();
		SetResource();
		UnitsAll = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		
		Acq_Time_Show = Acq_Time;
		Acq_Time_Text.text = Acq_Time_Show.ToString();
		Acq_Time_Text.Commit();

		// Only the other side's plane is hidden; the own plane keeps whatever state the scene gave
		// it.
		if(BuildFriend == true)
		{
			PlaneEnemy.SetActive(false);
		}else
		{
			PlaneMy.SetActive(false);
		}
	}

	void Start ()
	{

	}
	
	public void SaveSettings ()
	{

	}

	public void LoadSettings ()
	{

	}

	void SetLevel ()
	{
		switch(TypeBuild.ToString())
		{
		case "MineGold":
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

		if(ResourceText == null)
		{
			Debug.LogError("ResourceText not component");
		}else
		{
			// The label reads now/was; for example, 1460/1500 after two yields of 20.
			ResourceText.text = ResourceCountNow.ToString()+"/"+ResourceCountWas.ToString();
			ResourceText.Commit();
		}
	}

	void FixedUpdate ()
	{		
		if(Time.time > TimeSecond)
		{					

			// Rot is used here without a null check, so it must be assigned.
			Rot.Speed = (int)((4f - boost*3.5f) * 10);
			Acq_Time_Text.text = Acq_Time_Show.ToString();
			Acq_Time_Text.Commit();
			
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
		if(Acq_Time_Show == -1)
		{
			switch(TypeBuild.ToString())
			{
			case "MineGold":
				// An enemy MineGold takes no action here.
				if(BuildFriend == true)
				{
					Instantiate(EffectBuild,new Vector3(transform.position.x,10,transform.position.z),Quaternion.identity);
					Fract.money += ResourceAmount;
					// The stock only drives the label here; reaching zero does not stop
					// production.
					ResourceCountNow -=ResourceAmount;
					Fract.SaveGame();
					SetResource();
				}
				break;
				
			case "HangarUnit":
				Instantiate(EffectBuild,new Vector3(transform.position.x,10,transform.position.z),Quaternion.identity);
				GameObject Fant = Instantiate(UnitBuild, new Vector3(CreatePoint.transform.position.x,-15,CreatePoint.transform.position.z),Quaternion.identity) as GameObject; 

				// The spawned prefab must carry UnitSettings; it takes this building's side and
				// has DestroyInfoToArmy cleared.
				Fant.GetComponent<UnitSettings>().FriendlyUnit = BuildFriend;
				Fant.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
				break;
			default:				
				break;
			}
			
			Acq_Time_Show = Acq_Time;
		}
	}
}
