// The game's record of the level's mysteries found (on "/Misterios").
using System;
using UnityEngine;

[Serializable]
public class Misterio : MonoBehaviour
{
	public bool[] misterios = new bool[1];

	public virtual void SetMisterio(int i, bool v)
	{
		if (i >= misterios.Length) Array.Resize(ref misterios, i + 1);
		misterios[i] = v;
	}
}
