using UnityEngine;

/// <summary>
/// On the map's main camera: every land of the map, and the one the player clicked last.
/// </summary>
public class SelectMapPart : MonoBehaviour {

	public LandPartSettings[] LandParts;
	public LandPartSettings SelectedLandSettings;

	private RaycastHit hit;

	void Update ()
	{
		if(Input.GetMouseButtonUp(0))
		{
			if(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 1000f) && hit.collider.GetComponent<LandPartSettings>() != null)
			{
				SelectedLandSettings = hit.collider.GetComponent<LandPartSettings>();
			}
		}
	}
}
