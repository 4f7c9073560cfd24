using UnityEngine;

/// <summary>
/// A research entry; its open state is saved under its name.
/// </summary>
public class Scrutinizing : MonoBehaviour {

	public bool Open = false;
	public GameObject Opened;
	public GameObject Closed;

	public void UpdateStart ()
	{
		Open = PlayerPrefs.GetInt("Scrutinizing_" + gameObject.name, 0) == 1;
		Opened.SetActive(Open);
		Closed.SetActive(!Open);
	}
}
