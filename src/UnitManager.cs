using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the buildings and units of each side. The neutral buildings are filled in the scene; the
/// others register and unregister themselves through the Add and Del calls.
/// </summary>
public class UnitManager : MonoBehaviour {

	public List<GameObject> BuildMy = new List<GameObject>();
	public List<GameObject> BuildEnemy = new List<GameObject>();
	public List<GameObject> BuildNeutral = new List<GameObject>();

	public List<GameObject> allUnitsListMy = new List<GameObject>();
	public List<GameObject> allUnitsListEnemy = new List<GameObject>();
	public List<GameObject> allUnitsListMySolder = new List<GameObject>();
	public List<GameObject> allUnitsListEnemySolder = new List<GameObject>();

	public GameObject BaseMy;
	public bool AutoPlay = false;

	public void AddBuild (GameObject go, bool friendly)
	{
		(friendly ? BuildMy : BuildEnemy).Add(go);
	}

	public void DelBuild (GameObject go, bool friendly)
	{
		(friendly ? BuildMy : BuildEnemy).Remove(go);
	}

	public void AddUnit (GameObject go, bool friendly)
	{
		(friendly ? allUnitsListMy : allUnitsListEnemy).Add(go);
	}

	public void DelUnit (GameObject go, bool friendly)
	{
		(friendly ? allUnitsListMy : allUnitsListEnemy).Remove(go);
	}

	public void AddUnitSolder (GameObject go, bool friendly)
	{
		(friendly ? allUnitsListMySolder : allUnitsListEnemySolder).Add(go);
	}

	public void DelUnitSolder (GameObject go, bool friendly)
	{
		(friendly ? allUnitsListMySolder : allUnitsListEnemySolder).Remove(go);
	}
}
