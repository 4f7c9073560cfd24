/*
 * Shows a chain of timed text captions, only for Russian system language, resuming at an episode
 * index saved in PlayerPrefs. Start hides the whole object for other languages or once the saved
 * index reaches 15. SetTimeHistory shows the caption at the current index and sets its deadline.
 * Update hides that caption when the deadline passes and moves to the next one, stopping and
 * saving the index at a caption flagged end.
 */
using UnityEngine;
using System;

public class TextHidden : MonoBehaviour 
{
	public GameObject HistoryGO;
	public TextHitory[] TextHitorys;
	public int GlobalHistory = 0;
	private float TimeShow_Now = 0f;
	private float TimeSet = 0f;
	private bool EndEpisode = false;

	void Start()
	{
		GlobalHistory = PlayerPrefs.GetInt("HistoryEpisode", GlobalHistory);
		if(Application.systemLanguage.ToString () != "Russian" || GlobalHistory >= 15 )
		{
			gameObject.SetActive(false);
		}
		else
		{
			SetTimeHistory();
		}
	}
	
	[Serializable]
	public class TextHitory
	{
		public String nammehistory;
		public tk2dTextMesh T_History;
		public float timeShow;
		public bool end;
	}

	private void SetTimeHistory()
	{
		// An index past the array leaves nothing shown and TimeSet unchanged.
		if(GlobalHistory > (TextHitorys.Length - 1)) {return;}
		TimeSet = Time.time + TextHitorys[GlobalHistory].timeShow;
		TextHitorys[GlobalHistory].T_History.gameObject.SetActive(true);
	}
	
	void Update ()
	{
		// EndEpisode blocks any further advance after an end caption, for the rest of this
		// component's life.
		if(TimeSet < Time.time && GlobalHistory < TextHitorys.Length && !EndEpisode)
		{
			TextHitorys[GlobalHistory].T_History.gameObject.SetActive(false);
			if(TextHitorys[GlobalHistory].end)
			{
				GlobalHistory ++;
				PlayerPrefs.SetInt("HistoryEpisode",GlobalHistory);
				HistoryGO.SetActive(false);
				EndEpisode = true;
				return;
			}
			GlobalHistory ++;
			SetTimeHistory();
		}
	}
}
