/*
 * Holds a list of unit objects and a list of selected units.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitsManager : MonoBehaviour {
	public List<GameObject> Units;
	public  List<Unit> UnitsSelected = new List<Unit>();
}
