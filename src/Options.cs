// The game's options menu: whether it is showing.
using System;
using UnityEngine;

[Serializable]
public class Options : MonoBehaviour
{
	private static Options instance;

	public bool isVisible;

	public static Options Instance()
	{
		return instance != null ? instance : null;
	}

	public virtual void Awake()
	{
		instance = this;
	}
}
