/*
 * A hero unit tagged "my" on layer 9 entering this trigger regains StartHP, and the pickup is
 * destroyed.
 */
using UnityEngine;

public class GetHP : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 9 && other.gameObject.tag=="my" && other.gameObject.GetComponent<UnitSettings>().Hero) {
			other.gameObject.GetComponent<UnitSettings>().HP = other.gameObject.GetComponent<UnitSettings>().StartHP;
			Destroy(gameObject);
		}
	}

}
