/*
 * On Start, finds the scene's GUIControlPanel component and then calls UpdateStart on every
 * Scrutinizing in MustOpen_Sctruct_s, followed by every ArmyUnit in MustOpen_ArmyUnit_s.
 * Afterwards it hides the panel's four structure info objects, so the updates run before those
 * panels are switched off.
 */
using System;
using UnityEngine;


public class UpdateStructAll : MonoBehaviour
{
	public GUIControlPanel GUIControlPanel;

	[Serializable]
	public class StructUpdate
	{
		public string NameStruct;
		public ArmyUnit	MustOpen_ArmyUnit_;
		public Scrutinizing[]			MustOpen_Sctruct_;
	}
	public StructUpdate[] SU;
    public Scrutinizing[] MustOpen_Sctruct_s;
	public ArmyUnit[]			MustOpen_ArmyUnit_s;

	void Start ()
	{
		GUIControlPanel = GameObject.Find("GUIControlPanel").GetComponent<GUIControlPanel>();
		StartUpdateAll();
		GUIControlPanel.Info_Struct.SetActive(false);
		GUIControlPanel.Info_Struct_2.SetActive(false);
		GUIControlPanel.Info_Struct_3.SetActive(false);
		GUIControlPanel.Info_Struct_4.SetActive(false);
	}

	public void StartUpdateAll()
	{
		for (int i = 0; i <= MustOpen_Sctruct_s.Length - 1; i++)
		{
			MustOpen_Sctruct_s[i].UpdateStart();
		}
		for (int i = 0; i <= MustOpen_ArmyUnit_s.Length - 1; i++)
		{
			MustOpen_ArmyUnit_s[i].UpdateStart();
		}
	}
}
