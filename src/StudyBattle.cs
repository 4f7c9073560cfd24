using UnityEngine;

/// <summary>
/// A purchase panel of a turret slot; SpawnOne is the slot it spawns at.
/// </summary>
public class StudyBattle : MonoBehaviour {

	public bool CallUnit = false;
	public GameObject SpawnOne;
}
