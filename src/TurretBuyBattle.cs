/*
 * A click opens every StudyBattle panel and points each panel that is not calling a unit at this
 * object through SpawnOne. The panels close on their own TimeShowBase seconds later unless Buy is
 * set. WhoBuy clears SpawnOne on every other panel that is not calling a unit, and SetIcon resets
 * the tint and changes the sprite.
 */
using UnityEngine;

public class TurretBuyBattle : MonoBehaviour 
{
	public StudyBattle[] SB;
	public float TimeShowBase = 10f;
	public float TimeShow = 0f;
	public bool Show = false;
	public bool Buy = false;
	public tk2dSprite Icon;

	void Start () {}
	
	void Update () 
	{
		// When the deadline passes while the panels are open and unbought, every panel is hidden,
		// uncommitted panels lose their SpawnOne link, and the icon returns to white.
		if(TimeShow <= Time.time && Show && !Buy)
		{
			for(int i = 0; i <= SB.Length - 1; i ++)
			{
				Icon.color = Color.white;
				if(!SB[i].CallUnit)
				{
					SB[i].SpawnOne = null;
				}
				SB[i].gameObject.SetActive(false);
			}
			Show = false;
		}
	}

	public void WhoBuy(StudyBattle SBB)
	{
		for(int i = 0; i <= SB.Length - 1; i ++)
		{
			if(SB[i] != SBB && !SB[i].CallUnit)
			{
				SB[i].SpawnOne = null;
			}
		}
	}

	public void SetIcon(int id)
	{
		Icon.color = Color.white;
		Icon.spriteId = id;
	}
	
	void OnMouseDown()
	{
		Icon.color = Color.green;
		TimeShow = Time.time + TimeShowBase;
		for(int i = 0; i <= SB.Length - 1; i ++)
		{
			if(!SB[i].CallUnit)
			{
				SB[i].SpawnOne = gameObject;
			}
			SB[i].gameObject.SetActive(true);
		}
		Show = true;
		Debug.Log ("Show Turret Windows");
	}

	/// <summary>
	/// Performs the same steps as OnMouseDown without needing a mouse click.
	/// </summary>
	private void ShowT()
	{
		Icon.color = Color.green;
		TimeShow = Time.time + TimeShowBase;
		for(int i = 0; i <= SB.Length - 1; i ++)
		{
			if(!SB[i].CallUnit)
			{
				SB[i].SpawnOne = gameObject;
			}
			SB[i].gameObject.SetActive(true);
		}
		Show = true;
		Debug.Log ("Show Turret Windows");
	}
}
