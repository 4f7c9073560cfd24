// Stand-in for the sound manager package. There is no audio device here: it keeps what was played
// where, and the music volume.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum SoundDuckingSetting { DoNotDuck }

public static class SoundManager
{
	public static List<KeyValuePair<string, Vector3>> played = new List<KeyValuePair<string, Vector3>>();
	public static float musicVolume = 1;

	public static void PlaySFX(string clipName, bool loop, float delay, float volume, float pitch, Vector3 location,
		Action runOnEnd, SoundDuckingSetting ducking, float duckVolume, float duckPitch)
	{
		played.Add(new KeyValuePair<string, Vector3>(clipName, location));
	}

	public static void SetVolumeMusic(float volume) { musicVolume = volume; }
}
