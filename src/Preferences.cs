// The game's player preferences: the effects volume (0 to 100) kept in PlayerPrefs.
using System;
using UnityEngine;

[Serializable]
public class Preferences : MonoBehaviour
{
	public const string FXVolumeKey = "FXVolume";

	private static Preferences instance;

	public static Preferences Instance()
	{
		return instance != null ? instance : null;
	}

	public virtual void Awake()
	{
		instance = this;
	}

	public static float GetFXVolume()
	{
		return PlayerPrefs.HasKey(FXVolumeKey) ? PlayerPrefs.GetFloat(FXVolumeKey) : 100f;
	}
}
