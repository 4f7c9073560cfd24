/*
 * Toggles the panel's popup windows. Escape hides both joystick objects and flips the exit window,
 * with Time.timeScale 0 pausing the game while it is open and 1 resuming it.
 */
using UnityEngine;
public class GUIControlPanelBG: MonoBehaviour {
	public GameObject WindowsMerc;
	public GameObject WindowsExit;
	public GameObject Joy1;
	public GameObject Joy2;
	public GameObject WindowsQuest;

	void Start() {
		SetJoy(PlayerPrefs.GetInt("JoisticContorl", 0));
	}

	/// <summary>
	/// Stores the SkipTutorialBattle flag on quit and flushes PlayerPrefs to disk.
	/// </summary>
	void OnApplicationQuit() {
		PlayerPrefs.SetString("SkipTutorialBattle", "Skip");
		PlayerPrefs.Save();
	}

	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Joy1.SetActive(false);
			Joy2.SetActive(false);
			WindowsExit.SetActive(!WindowsExit.activeSelf);
			if (!WindowsExit.activeSelf) {
				Time.timeScale = 1;
			} else {
				Time.timeScale = 0;
			}
		}
	}

	public void ShowQuest() {
		WindowsQuest.SetActive(!WindowsQuest.activeSelf);
	}

	public void ShowWindowsMerc() {
		WindowsMerc.SetActive(!WindowsMerc.activeSelf);
	}

	public void ShowWindowsToBank() {
		WindowsMerc.SetActive(false);
	}

	public void CloseAll() {
		WindowsMerc.SetActive(false);
	}

	public void ShowWindowsExit() {
		WindowsExit.SetActive(!WindowsExit.activeSelf);
		if (!WindowsExit.activeSelf) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// The argument is ignored; it only closes the exit window and unpauses.
	/// </summary>
	public void SetJoy(int n) {
		WindowsExit.SetActive(false);
		Time.timeScale = 1;
	}

}
