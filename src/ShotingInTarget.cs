/*
 * Holds a rank number and a target unit; it has no methods.
 */
using UnityEngine;

public class ShotingInTarget : MonoBehaviour {

	public int IDRanks;
	public UnitSettings Target;
}
