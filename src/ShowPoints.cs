// The game's HUD score counter (found by name on the HUD score objects): AddPoints adds to it.
using System;
using UnityEngine;

[Serializable]
public class ShowPoints : MonoBehaviour
{
	public int points;

	public virtual void AddPoints(int n)
	{
		points += n;
	}
}
