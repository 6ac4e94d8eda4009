// The game's ground script: holds the level's time-of-day enum.
using System;
using UnityEngine;

[Serializable]
public class GroundScript : MonoBehaviour
{
	public enum TimeOfDay { Day, Sunset, Night }
}
