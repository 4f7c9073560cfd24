using UnityEngine;

/// <summary>
/// A fraction's army: the cost of each unit type and how many it has. The counts are saved under
/// this army's name.
/// </summary>
public class Armys : MonoBehaviour {

	public UnitArmy[] Unit;

	[System.Serializable]
	public class UnitArmy
	{
		public Maintenance maintenances;
		public int CountUnits;
	}

	[System.Serializable]
	public class Maintenance
	{
		public float Food;
		public float Energy;
		public float Minerals;
		public float Technology;
		public float Money;
		public int Army;
	}

	void Awake ()
	{
		for(int i = 0; i <= Unit.Length - 1; i++)
		{
			Unit[i].CountUnits = PlayerPrefs.GetInt("Army_" + gameObject.name + "_" + i.ToString(), Unit[i].CountUnits);
		}
	}

	public void SaveGame ()
	{
		for(int i = 0; i <= Unit.Length - 1; i++)
		{
			PlayerPrefs.SetInt("Army_" + gameObject.name + "_" + i.ToString(), Unit[i].CountUnits);
		}
	}
}
