/*
 * Sets the support window's header and description text to Russian or English based on the system
 * language. It then grants a resource bonus once for this id, from PlayerPrefs, and hides the
 * window whenever no bonus is granted. OffWindows hides the window on request.
 */
using UnityEngine;

public class SupportProject : MonoBehaviour 
{
	public GameObject WindowSupport;
	public tk2dTextMesh THead;
	public tk2dTextMesh TDescript;
	public int id;
	private void Awake()
	{
		//Rus
		if(Application.systemLanguage.ToString () == "Russian")
		{
			THead.text = "Поддержка проекта";
			THead.Commit ();
			TDescript.text = "Командир спасибо за вливание ваших средств в развитие нашей экономики, в знак нашей преданности мы присылаем Вам ресурсов. Мы будем и дальше развивать страну с Вашей помощью. ";
			TDescript.Commit ();
		}
		else
		{
			THead.text = "Support the project ";
			THead.Commit ();
			TDescript.text = "Command thank you for your infusion of funds into the development of our economy, as a sign of our commitment, we send you resources. We will continue to develop the country with your help.";
			TDescript.Commit ();
		}
		//Load Money
		int i = PlayerPrefs.GetInt ("AddPlayerGold", 0);
		int ii = PlayerPrefs.GetInt ("AddPlayerMineral", 0);
		int iii = PlayerPrefs.GetInt ("AddPlayerTechnology", 0);

		//Payment
		float MyMineral = PlayerPrefs.GetFloat ("ST_ID1mineral", 0);
		float MyTechnology = PlayerPrefs.GetFloat ("ST_ID1technology", 0);
		float MyMoney = PlayerPrefs.GetFloat ("ST_ID1money", 0);

		// Payment needs both an unset "Game_Support_"+id flag and a positive pending gold value;
		// pending mineral and technology alone never trigger it. For example, pending gold 500 and
		// mineral 0, with stored mineral 200, makes stored mineral 200+0+10000 = 10200. The flag
		// then becomes "true", so a later Awake with the same id hides the window instead.
		if(PlayerPrefs.GetString ("Game_Support_"+id, "false") == "false" && i > 0)
		{
			PlayerPrefs.SetFloat ("ST_ID1mineral", MyMineral+ii+10000f);
			PlayerPrefs.SetFloat ("ST_ID1technology", MyTechnology+iii+3000f);
			PlayerPrefs.SetFloat ("ST_ID1money", MyMoney+i+1000f);
			PlayerPrefs.SetString ("Game_Support_"+id, "true");
		}
		else
		{
			WindowSupport.SetActive (false);
		}
	}
	
	public void OffWindows()
	{
		WindowSupport.SetActive (false);
	}
}
