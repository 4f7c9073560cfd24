/*
 * Drives a character's looping animation and audio from its movement speed. Start sets the clips
 * to loop and stops playback. While the main camera is within 150 units, each SetSpeed call
 * cross-fades to Idle_Shoot, Run or Idle and starts the matching sound; farther away it silences
 * everything.
 */
using UnityEngine;

public class AIAnimation : MonoBehaviour {

	public bool shoot;
	public float minimumRunSpeed = 1.0f;
	public float distanceThreshold = 50;
	public AudioSource runAudio;
	public AudioSource idleAudio;
	
	// Use this for initialization
	public void Start ()
	{
		if (animation)
		{
			animation.wrapMode = WrapMode.Loop;
			
			animation["Idle"].layer = -1;
			animation["Idle_Shoot"].layer = -1;
			animation["Run"].layer = -1;
			
			animation.Stop();
		}
	}
	
	public void StopAudio ()
	{
		if (runAudio)
		{
			runAudio.Stop();
		}
		if (idleAudio)
		{
			idleAudio.Stop();
		}
	}
	public Animation RunUnit;
	public AnimationClip IdleUnit;

	public void SetSpeed(float speed)
	{
		// Beyond 150 units from the main camera, both sounds and the animation stop, whatever the
		// speed.
		if(Vector3.Distance(Camera.main.transform.position,transform.position) < 150)
		{
			if(shoot)
			{
				if(speed > minimumRunSpeed)
				{
					if(runAudio && !runAudio.isPlaying)
					{
						runAudio.Play();
					}
				}else 
				if(idleAudio && !idleAudio.isPlaying)
				{
					idleAudio.Play();
				}
				if(animation)
				{
							animation.CrossFade("Idle_Shoot");
				}
				return;
			}
			else
			if(speed > minimumRunSpeed)
			{
				if(runAudio && !runAudio.isPlaying)
				{
					// Stopping both sources first keeps the idle and run sounds from overlapping
					// when the state switches.
					StopAudio();
					runAudio.Play();
				}
				if(animation)
				{
					animation.CrossFade("Run");
				}
			}
			else
			{
				if(idleAudio && !idleAudio.isPlaying)
				{
					StopAudio();
					idleAudio.Play();
				}
				if(animation)
				{
					animation.CrossFade("Idle");
					
				}
			}
		}
		else
		{
			StopAudio();
			if(animation)
			{
				animation.Stop();
			}
		}
	}



}
