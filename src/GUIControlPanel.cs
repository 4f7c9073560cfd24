using UnityEngine;

/// <summary>
/// Map dialogs and info panels. The windows are set in the scene; each call shows or hides them.
/// </summary>
public class GUIControlPanel : MonoBehaviour {

	public GameObject Info_Struct;
	public GameObject Info_Struct_2;
	public GameObject Info_Struct_3;
	public GameObject Info_Struct_4;

	public GameObject WindowsMove;
	public GameObject DialogCapture_Info;
	public GameObject DialogUpdate_Info;
	public GameObject Panel_Info;
	public GameObject WindowsArmy;
	public GameObject WindowsBank;
	public GameObject WindowsNotArmy;
	public DialogTalkFractions DWTalkFractions;

	[System.Serializable]
	public class DialogTalkFractions
	{
		public GameObject Windows;
		public GameObject Offers;
		public FractionSettings FractTalk;
	}

	/// <summary>
	/// No moves left this turn.
	/// </summary>
	public void ShowMove ()
	{
		WindowsMove.SetActive(true);
	}

	public void Close_DialogCapture_Info ()
	{
		DialogCapture_Info.SetActive(false);
	}

	public void Close_DialogUpdate_Info ()
	{
		DialogUpdate_Info.SetActive(false);
	}

	public void Close_Panel_Info ()
	{
		Panel_Info.SetActive(false);
	}

	public void CloseToBank ()
	{
		WindowsArmy.SetActive(false);
		WindowsBank.SetActive(true);
	}

	public void NotArmyDialog ()
	{
		WindowsNotArmy.SetActive(true);
	}

	/// <summary>
	/// Opens the talk dialog for the fraction; the offers are shown only when available.
	/// </summary>
	public void Open_TalkFract (FractionSettings fract, bool show, bool available)
	{
		DWTalkFractions.FractTalk = fract;
		DWTalkFractions.Windows.SetActive(show);
		DWTalkFractions.Offers.SetActive(available);
	}
}
