/*
 * Handles the capture of a building by units of the other side. A layer 9 unit whose side neither
 * owns the building (PTU.BuildFriend) nor already claims it sets FriendOrEnemy and starts a
 * countdown. Update ticks the countdown once per second; when it runs out, ownership passes to the
 * claimant, the building moves between UnitManager lists and the PlantToUnit settings are
 * reloaded.
 */
using UnityEngine;

public class WorkBuildToNeutral : MonoBehaviour
{
    public enum TypeUnits_n{ Tank, Air, Unit, Car, Robot,Tower}; 

    public UnitManager UnitsAll;
    public int priority = 0;
    public GameObject NeutralToWar;
    public GameObject EffectBuild;
    public GameObject Invader;
    public GameObject Invader_Left;
    public float Acq_Time_left;
    public float Acq_Time_Show;
    public float Acq_Time = 5f;
    public float TimeNotCapture = 3;
    public tk2dTextMesh Acq_Time_Text;
    public PlantToUnit PTU;
    private float  TimeSecond;
    public UnitSettings obj;

    public bool DestroyBuild;
    public bool captured;
    public bool FriendOrEnemy;

    /// <summary>
    /// Registers the building with UnitManager under its starting side; while FriendOrEnemy equals
    /// BuildFriend, no capture is running.
    /// </summary>
    void Start ()
    {
        PTU = GetComponent<PlantToUnit>();
        UnitsAll = GameObject.Find("UnitManager").GetComponent<UnitManager>();
        UnitsAll.AddBuild(gameObject, PTU.BuildFriend);
        FriendOrEnemy = PTU.BuildFriend;

        Acq_Time_Show = Acq_Time;
        Acq_Time_Text.text = Acq_Time_Show.ToString();
        Acq_Time_Text.Commit();
    }

    void Update()
    {
        if (FriendOrEnemy == PTU.BuildFriend) return;

        if (Time.time > TimeSecond)
        {
            Acq_Time_Text.text = Acq_Time_Show.ToString();
            Acq_Time_Text.Commit();
            TimeSecond = Time.time + 1;
            // With Acq_Time 5 the text shows 5 down to 0 over six ticks, and the value reaching -1
            // flips ownership in that same frame. After the flip the early return stops further
            // ticks.
            Acq_Time_Show--;

            if (FriendOrEnemy)
                Acq_Time_Text.color = Color.green;
            else
                Acq_Time_Text.color = Color.red;
        }

        if (Acq_Time_Show <= -1)
        {
            PTU.BuildFriend = FriendOrEnemy;
            PTU.enabled = true;
            captured = false;
            // Removes the building from the previous owner's list before adding it to the new
            // owner's.
            UnitsAll.DelBuild(gameObject, !PTU.BuildFriend);
            UnitsAll.AddBuild(gameObject, PTU.BuildFriend);
            PTU.LoadSettings();
        }

        if (!captured) return;

        // captured blocks trigger handling for 3 seconds after a claim; clearing it lets units be
        // handled again.
        if (TimeNotCapture <= Time.time && captured)
        {
            captured = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != 9)
            return;

        if (captured) return;

        obj = other.GetComponent<UnitSettings>();

        // A unit of the owning side gets ZahvatBuild cleared, but only while no capture is
        // running.
        if (FriendOrEnemy == obj.FriendlyUnit && PTU.BuildFriend == FriendOrEnemy)
        {
            obj.ZahvatBuild = false;
        }

        // Since sides are a bool, this can only pass while FriendOrEnemy equals BuildFriend, so
        // neither side can restart a running countdown. PlantToUnit stays disabled until the
        // capture completes.
        if (obj.FriendlyUnit != PTU.BuildFriend && obj.FriendlyUnit != FriendOrEnemy)
        {
            FriendOrEnemy = obj.FriendlyUnit;
            Acq_Time_left = Time.time + Acq_Time;
            Acq_Time_Show = Acq_Time;
            captured = true;
            TimeNotCapture = Time.time + 3;
            TimeSecond = Time.time + 1;
            PTU.enabled = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer != 9)
            return;

        if (captured) return;

        obj = other.GetComponent<UnitSettings>();

        // Unlike OnTriggerEnter, this clears ZahvatBuild only for a unit whose BuildNetralMinDist
        // is this building.
        if (FriendOrEnemy == obj.FriendlyUnit && PTU.BuildFriend == obj.FriendlyUnit && obj.BuildNetralMinDist == PTU.gameObject)
        {
            obj.ZahvatBuild = false;
        }

        if (obj.FriendlyUnit != PTU.BuildFriend && obj.FriendlyUnit != FriendOrEnemy)
        {
            FriendOrEnemy = obj.FriendlyUnit;
            Acq_Time_left = Time.time + Acq_Time;
            Acq_Time_Show = Acq_Time;
            captured = true;
            TimeNotCapture = Time.time + 3;
            TimeSecond = Time.time + 1;
            PTU.enabled = false;
        }
    }
}
