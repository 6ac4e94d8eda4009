/*
 * Scales the attached AudioSource's starting volume by the FX volume preference divided by 100,
 * rechecking every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioControl : MonoBehaviour
{
	private float currentVolume;

	private float realVolume;

	public AudioControl()
	{
		currentVolume = 100f;
	}

	public virtual void Awake()
	{
		// Saves the authored volume so each change scales from it instead of compounding.
		realVolume = audio.volume;
		if (Preferences.Instance() != null && currentVolume != Preferences.GetFXVolume())
		{
			currentVolume = Preferences.GetFXVolume();
			audio.volume = realVolume * (currentVolume / 100f);
		}
	}

	public virtual void Update()
	{
		if (Preferences.Instance() != null && currentVolume != Preferences.GetFXVolume())
		{
			currentVolume = Preferences.GetFXVolume();
			audio.volume = realVolume * (currentVolume / 100f);
		}
	}
}
