/*
 * Runs a battle tutorial only in the scene named "Tutorial". Each GetTutorial call hides every
 * paired step object, plays the attached sound and shows the step in ID_Tutorial. It then moves
 * that field to the next id, pausing or resuming time at some steps. Finishing the tutorial, or a
 * skip flag already saved, enables the WaveEnemy component WE.
 */
using UnityEngine;

public class TutorialManagerBattle : MonoBehaviour 
{
	public WaveEnemy WE;
	public string ID_Tutorial = "TB1_1";
	
	public GameObject T1_1;
	public GameObject T1_1_a;
	
	public GameObject T1_2;
	public GameObject T1_2_a;
	
	public GameObject T1_3;
	public GameObject T1_3_a;
	
	public GameObject T1_4;
	public GameObject T1_4_a;
	
	public GameObject T1_5;
	public GameObject T1_5_a;
	
	public GameObject T1_6;
	public GameObject T1_6_a;
	
	public GameObject T1_7;
	public GameObject T1_7_a;
	
	public GameObject T1_8;
	public GameObject T1_8_a;
	
	public GameObject T1_9;
	public GameObject T1_9_a;
	
	public GameObject T1_10;
	public GameObject T1_10_a;
	
	public GameObject T1_11;
	public GameObject T1_11_a;
	
	public GameObject T1_12;
	public GameObject T1_12_a;
	
	public GameObject T1_13;
	public GameObject T1_13_a;
	
	public GameObject T1_14;
	public GameObject T1_14_a;
	
	void Start () 
	{
		if(Application.loadedLevelName == "Tutorial")
		{
			// In any other scene Start does nothing, and WE keeps whatever enabled state it
			// already had.
			if(PlayerPrefs.GetString("SkipTutorialBattle") == "Skip")
			{
				OffAllTutorial();
				WE.enabled = true;
			}
			else
			{
				ID_Tutorial = "TB1_1";
				StartTutorial();
			}
		}
		
	}

	public void OffAllTutorial()
	{
		T1_1.SetActive(false);
		T1_1_a.SetActive(false);
		
		T1_2.SetActive(false);
		T1_2_a.SetActive(false);
		
		T1_3.SetActive(false);
		T1_3_a.SetActive(false);
		
		T1_4.SetActive(false);
		T1_4_a.SetActive(false);
		
		T1_5.SetActive(false);
		T1_5_a.SetActive(false);
		
		T1_6.SetActive(false);
		T1_6_a.SetActive(false);
		
		T1_7.SetActive(false);
		T1_7_a.SetActive(false);
		
		T1_8.SetActive(false);
		T1_8_a.SetActive(false);
		
		T1_9.SetActive(false);
		T1_9_a.SetActive(false);
		
		T1_10.SetActive(false);
		T1_10_a.SetActive(false);
		
		T1_11.SetActive(false);
		T1_11_a.SetActive(false);
		
		T1_12.SetActive(false);
		T1_12_a.SetActive(false);
		
		T1_13.SetActive(false);
		T1_13_a.SetActive(false);
		
		T1_14.SetActive(false);
		T1_14_a.SetActive(false);
	}

	/// <summary>
	/// ID_T is ignored, and no step is written to PlayerPrefs. Each Start in the Tutorial scene
	/// therefore begins again at TB1_1 unless the skip flag was set.
	/// </summary>
	public void GetTutorial(string ID_T)
	{
		OffAllTutorial();
		GetComponent<AudioSource>().Play();
		switch(ID_Tutorial)
		{
		case "TB1_1":
			T1_1.SetActive(true);
			T1_1_a.SetActive(true);
			ID_Tutorial = "TB1_2";
			// TB1_1 pauses the game with timeScale 0; only the next call, which shows TB1_2, sets
			// it back to 1.
			Time.timeScale = 0f;
			break;
			
		case "TB1_2":
			T1_2.SetActive(true);
			T1_2_a.SetActive(true);
			ID_Tutorial = "TB1_3";
			Time.timeScale = 1f;
			break;
			
		case "TB1_3":
			T1_3.SetActive(true);
			T1_3_a.SetActive(true);
			ID_Tutorial = "TB1_4";
			break;
			
		case "TB1_4":
			T1_4.SetActive(true);
			T1_4_a.SetActive(true);
			ID_Tutorial = "TB1_5";
			break;
			
		case "TB1_5":
			T1_5.SetActive(true);
			T1_5_a.SetActive(true);
			ID_Tutorial = "TB1_6";
			break;
			
		case "TB1_6":
			T1_6.SetActive(true);
			T1_6_a.SetActive(true);
			// Starting from TB1_1, the order is TB1_1 to TB1_6, then TB1_8, TB1_7 and TB1_15.
			// TB1_9 to TB1_14 run only if ID_Tutorial already holds them.
			ID_Tutorial = "TB1_8";
			break;
			
		case "TB1_7":
			T1_7.SetActive(true);
			T1_7_a.SetActive(true);
			ID_Tutorial = "TB1_15";
			// Time stays paused from here until the TB1_15 call resumes it.
			Time.timeScale = 0f;
			break;
			
		case "TB1_8":
			T1_8.SetActive(true);
			T1_8_a.SetActive(true);
			ID_Tutorial = "TB1_7";
			break;
			
		case "TB1_9":
			T1_9.SetActive(true);
			T1_9_a.SetActive(true);
			ID_Tutorial = "TB1_10";
			break;

		case "TB1_10":
			T1_10.SetActive(true);
			T1_10_a.SetActive(true);
			ID_Tutorial = "TB1_11";
			break;

		case "TB1_11":
			T1_11.SetActive(true);
			T1_11_a.SetActive(true);
			ID_Tutorial = "TB1_12";
			break;

		case "TB1_12":
			T1_12.SetActive(true);
			T1_12_a.SetActive(true);
			ID_Tutorial = "TB1_13";
			break;

		case "TB1_13":
			T1_13.SetActive(true);
			T1_13_a.SetActive(true);
			ID_Tutorial = "TB1_14";
			break;
			
		case "TB1_14":
			T1_14.SetActive(true);
			T1_14_a.SetActive(true);
			ID_Tutorial = "TB1_15";
			break;
			
		// TB1_15 shows no step: it saves the skip flag, restores timeScale 1 and enables WE. After
		// that, SetTutorial does nothing.
		case "TB1_15":
			PlayerPrefs.SetString("SkipTutorialBattle","Skip");
			Time.timeScale = 1f;
			WE.enabled = true;
			break;
		}
	}

	public void StartTutorial()
	{
		ID_Tutorial = "TB1_1";
		SetTutorial();
	}

	public void SetTutorial()
	{
		if(PlayerPrefs.GetString("SkipTutorialBattle") != "Skip")
		{
			GetTutorial (ID_Tutorial);
		}
	}
}
