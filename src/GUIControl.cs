/*
 * Hides every window listed in Windows, or shows the single WindowsVoited window.
 */
using UnityEngine;

public class GUIControl : MonoBehaviour {

	public GameObject[] Windows;
	public GameObject WindowsVoited;

	public void CloseAll ()
	{
		for(int i = 0; i <= Windows.Length - 1; i++)
		{
			Windows[i].SetActive(false);
		}
	}

	public void ShowWindowsVoited ()
	{
		WindowsVoited.SetActive(true);
	}
}
