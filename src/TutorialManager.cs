/*
 * Steps through a map tutorial made of paired GameObjects: a step object and its _a partner.
 * ID_Tutorial holds the next step to show, and PlayerPrefs keeps the step last shown, so the
 * tutorial resumes after a restart. Start hides everything if the tutorial was skipped; otherwise
 * it shows the saved step or the first one. Each later SetTutorial call shows the pending step and
 * advances the id, until T1_12 marks the tutorial skipped for good.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
	public GUIControlPanel GUIControlPanel;
	public GUIControl GUIC;
	public FractionSettings PlayerFractions;
	public LandPartSettings SelectedLandSettings;
	public SelectMapPart SMP;
	public tk2dSprite SelectedLand;
	public GameObject ButtonSkip;
	
	public string ID_Tutorial = "T1_1";
	 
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

	void Start ()
	{
		if(PlayerPrefs.GetString("SkipTutorial") == "Skip")
		{
			OffAllTutorial();
		}
		else
		{
			// FirstStartTutorial is only written as "false" below, so the first launch starts at
			// T1_1 and later launches resume at the saved TutorialStep.
			if(PlayerPrefs.GetString("FirstStartTutorial") == "false")
			{
				ID_Tutorial = PlayerPrefs.GetString("TutorialStep");
			}
			else
			{
				ID_Tutorial = "T1_1";
			}
			GetTutorial (ID_Tutorial);
			PlayerPrefs.SetString("FirstStartTutorial","false");
		}
	}

	/// <summary>
	/// Both skip methods hide every step and store the persistent skip flag.
	/// </summary>
	private void SkipTutorialFull()
	{
		OffAllTutorial();
		PlayerPrefs.SetString("SkipTutorial","Skip");
	}

	private void SkipTutorial()
	{
		OffAllTutorial();
		PlayerPrefs.SetString("SkipTutorial","Skip");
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
	}

	/// <summary>
	/// ID_T is ignored; the step shown is the current ID_Tutorial. The id is saved before the
	/// switch replaces it with the next one, so a restart shows the current step again instead of
	/// passing it. An id that matches no case shows nothing and stays unchanged.
	/// </summary>
	public void GetTutorial(string ID_T)
	{
		OffAllTutorial();
		GetComponent<AudioSource>().Play();
		PlayerPrefs.SetString("TutorialStep",ID_Tutorial);
		switch(ID_Tutorial)
		{
		case "T1_1":
			T1_1.SetActive(true);
			T1_1_a.SetActive(true);
			ID_Tutorial = "T1_2";
			break;
			
		case "T1_2":
			T1_2.SetActive(true);
			T1_2_a.SetActive(true);
			ID_Tutorial = "T1_3";
			break;
			
		case "T1_3":
			T1_3.SetActive(true);
			T1_3_a.SetActive(true);
			ID_Tutorial = "T1_4";
			break;
			
		case "T1_4":
			T1_4.SetActive(true);
			T1_4_a.SetActive(true);
			ID_Tutorial = "T1_5";
			break;
			
		case "T1_5":
			T1_5.SetActive(true);
			T1_5_a.SetActive(true);
			// The normal chain is T1_1 to T1_5, then T1_10, then T1_12. T1_6 to T1_9 and T1_11 run
			// only when ID_Tutorial already holds them.
			ID_Tutorial = "T1_10";
			break;
			
		case "T1_6":
			T1_6.SetActive(true);
			T1_6_a.SetActive(true);
			ID_Tutorial = "T1_7";
			break;

		case "T1_7":
			T1_7.SetActive(true);
			T1_7_a.SetActive(true);
			ID_Tutorial = "T1_8";
			break;

		case "T1_8":
			T1_8.SetActive(true);
			T1_8_a.SetActive(true);
			ID_Tutorial = "T1_9";
			break;

		case "T1_9":
			T1_9.SetActive(true);
			T1_9_a.SetActive(true);
			ID_Tutorial = "T1_10";
			break;

		case "T1_10":
			GUIC.CloseAll();
			T1_10.SetActive(true);
			T1_10_a.SetActive(true);
			ID_Tutorial = "T1_12";
			break;

		case "T1_11":
			T1_11.SetActive(true);
			T1_11_a.SetActive(true);
			ID_Tutorial = "T1_12";
			break;

		// T1_12 shows nothing; it hides every step and sets SkipTutorial, so SetTutorial and later
		// Starts do nothing.
		case "T1_12":
			SkipTutorialFull ();
			break;
		}
	}


	public void SetTutorial()
	{
		if(PlayerPrefs.GetString("SkipTutorial") != "Skip")
		{
			GetTutorial (ID_Tutorial);
		}
	}
}
