/*
 * Lets the player place units by clicking. Update calls targetPos every frame. On left-button
 * release outside the radar viewport, it raycasts from the main camera and moves target to the hit
 * point. If the selected UnitSelectGamer entry still has count and F1's mineral covers its cost,
 * it charges the cost, decrements the count unless the entry is infinite, spawns the prefab and
 * refreshes the labels. SetUnit tracks the selection.
 */
using UnityEngine;

public class Clicker : MonoBehaviour {

	public UnityEngine.Transform target;
	public GameObject targets;
	public GameObject Tochka;
	public Seeker controler;
	public int countUnit;
	public Camera radar;

	public FractionSettingsLite F1;

	public UnitsSelectGamer[] UnitSelectGamer;

	private RaycastHit hit;

	public LayerMask mask;
	public LayerMask mask2;
	public LayerMask mask3;

	/// <summary>
	/// One buildable entry: its prefab, its mineral cost and its remaining count, which is not
	/// decremented when InfinityUnit is set, plus the text meshes and the sprite that display it.
	/// </summary>
	[System.Serializable]
	public class UnitsSelectGamer
	{
		public GameObject Unit;

		public int Cost;

		public bool InfinityUnit;

		public float Count;

		public tk2dTextMesh TCost;

		public tk2dTextMesh TCount;

    	public tk2dSprite SPSelect;
	}

    private float x;
    private float z;

    private float posZ; 
    private float posX;

    private float width;
    private float height;

	public int speed = 4;

	private Rect Groundrect;

	private Camera MCamera;

	private UnitManager unitM;

	public GameObject building;

	public bool StartBuild = false;

	public bool continuous = false;

	public Armys arm;
	
	public int ID_arm;

	public Seeker[] units;

    public GUIControlPanelBG GUICBG;

	void Awake () 
	{
		MCamera = Camera.mainCamera;
	}
	
	void Start ()
	{
		unitM = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		radar = GameObject.FindGameObjectWithTag ("Radar").camera;

        // Screen size minus the radar camera's pixel size; for example, a screen width of 1280 and
        // a radar width of 320 give 960.
        width = Screen.width - radar.pixelWidth;
        height = Screen.height - radar.pixelHeight;

        Groundrect = new Rect(width, height + (height/2), width, Screen.height);
        
        // Entries 2 to 4 take their counts from saved PlayerPrefs floats, defaulting to 0, so the
        // array needs at least five entries.
        UnitSelectGamer[2].Count = PlayerPrefs.GetFloat("ST_ID"+1+"food",0f);
		UnitSelectGamer[3].Count = PlayerPrefs.GetFloat("ST_ID"+1+"technology",0f);
		UnitSelectGamer[4].Count = PlayerPrefs.GetFloat("ST_ID"+1+"energy",0f);
		
		SetInfoUnit();
		SetUnit(0);
	}

	public void SetInfoUnit ()
	{
		for(int i=0;i <= UnitSelectGamer.Length-1;i++)
		{
			UnitSelectGamer[i].TCost.text = UnitSelectGamer[i].Cost.ToString();
			// Each tk2d label needs Commit before its new text shows.
			UnitSelectGamer[i].TCount.text = UnitSelectGamer[i].Count.ToString();

			UnitSelectGamer[i].TCost.Commit();
			UnitSelectGamer[i].TCount.Commit();
		}
	}

	public int SetIndexUnit;

	public void SetUnit (int index)
	{
		for(int i=0;i <= UnitSelectGamer.Length-1;i++)
		{
			// All sprites get CLNoSelect first, so only the entry at index ends with CLSelect;
			// index must lie inside the array.
			UnitSelectGamer[i].SPSelect.color = CLNoSelect;
		}

		UnitSelectGamer[index].SPSelect.color = CLSelect;

		SetIndexUnit = index;
	}

	private void AddUnit (Seeker unit )
	{

	}

	private void SetTochka (GameObject t)
	{
		Tochka = t;
	}

	private void targetPos () 
	{
		Vector3 dest = Input.mousePosition;
		dest.y = Screen.height - dest.y;
		
		if(Input.GetMouseButtonUp(0))
		{
			if(radar.pixelRect.Contains(Input.mousePosition) == false)
			{
				Ray buttonPress = MCamera.ScreenPointToRay(Input.mousePosition);
				// && binds tighter than ||, so entry 4 accepts a hit on any collider, while every
				// other entry only accepts layers in mask.
				if(Physics.Raycast(buttonPress, out hit, 1000f,mask) && SetIndexUnit != 4 || 
				   Physics.Raycast(buttonPress, out hit, 1000f) && SetIndexUnit == 4)
				{
					target.position = hit.point;

					Debug.Log("Unit Insert");

					if(UnitSelectGamer[SetIndexUnit].Count <= 0)
					{
						SetUnit(0);
					}else
					if(F1.mineral - UnitSelectGamer[SetIndexUnit].Cost >= 0)
					{
						F1.AddPlayerMineral(-UnitSelectGamer[SetIndexUnit].Cost);

						if(UnitSelectGamer[SetIndexUnit].InfinityUnit == false)
						{
							UnitSelectGamer[SetIndexUnit].Count--;
						}

						// Spawns at the click's x and z but at a fixed y of -15.
						Instantiate(UnitSelectGamer[SetIndexUnit].Unit, new Vector3(target.position.x,-15,target.position.z), Quaternion.identity);
					
						SetInfoUnit();
					}			
				}
			}
		}
	}

	void Update ()
	{
		targetPos();
	}

	public Color CLSelect;

	public Color CLNoSelect;

    public Camera selectedCamera;

    private float touchDelta = 0f;
    private float speedTouch0 = 0f;
    private float speedTouch1 = 0f;

    public float MINSCALE = 2.0f;
    public float MAXSCALE = 5.0f; 
    public float minPinchSpeed = 5.0f;
    public float varianceInDistances = 5.0f;
    private Vector2 prevDist = new Vector2(0,0);
    private Vector2 curDist = new Vector2(0,0);
}
