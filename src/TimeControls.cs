/*
 * Writes the current time scale into a localized speed label. The private SetTime and SetZoom
 * change game speed and camera size, and destroying the object puts time back at normal speed.
 */
using UnityEngine;

public class TimeControls : MonoBehaviour 
{
	public tk2dTextMesh SpeedText;
	public Camera MC;

	void Start () 
	{
		if(Application.systemLanguage.ToString () == "Russian")
		{
			SpeedText.text = "скорость игры " + Time.timeScale + "x";
		}
		else
		{
			SpeedText.text = "speed of the game " + Time.timeScale + "x";
		}
		SpeedText.Commit();
	}

	private void SetTime(int t)
	{
		Time.timeScale = t;
		// The input 15 is mapped to half speed: SetTime(15) gives timeScale 0.5 and a label ending
		// "0.5x".
		if(t == 15) Time.timeScale = 0.5f;
		if(Application.systemLanguage.ToString () == "Russian")
		{
			SpeedText.text = "скорость игры " + Time.timeScale + "x";
		}
		else
		{
			SpeedText.text = "speed of the game " + Time.timeScale + "x";
		}
		SpeedText.Commit();
	}

	private void SetZoom(int zoom)
	{
		MC.orthographicSize += zoom;
		// The size is clamped to the range 25 to 80, so 78 plus 5 becomes 80.
		if(MC.orthographicSize < 25) MC.orthographicSize = 25;
		if(MC.orthographicSize > 80) MC.orthographicSize = 80;
	}

	void OnDestroy()
	{
			Time.timeScale = 1f;
	}
}
