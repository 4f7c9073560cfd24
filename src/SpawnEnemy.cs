using UnityEngine;

/// <summary>
/// The spawn points of one attack side.
/// </summary>
public class SpawnEnemy : MonoBehaviour {

	public Transform[] spawn;
}
