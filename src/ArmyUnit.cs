using UnityEngine;

/// <summary>
/// An army unit entry; its open state is saved under its name.
/// </summary>
public class ArmyUnit : MonoBehaviour {

	public bool Open = false;
	public GameObject Opened;
	public GameObject Closed;

	public void UpdateStart ()
	{
		Open = PlayerPrefs.GetInt("ArmyUnit_" + gameObject.name, 0) == 1;
		Opened.SetActive(Open);
		Closed.SetActive(!Open);
	}
}
