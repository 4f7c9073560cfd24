/*
 * Spawns the UnitRed prefab at the target's position, unrotated, when CreateUnit runs.
 */
using UnityEngine;

public class UnitsUIBuild : MonoBehaviour {


	public GameObject UnitRed;
	public Transform target;


	void CreateUnit()
	{
		Instantiate(UnitRed, target.position , Quaternion.identity);
	}
}
