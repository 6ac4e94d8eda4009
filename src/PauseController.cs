// The game's pause controller (on "/Pause Controller"): whether the game is paused.
using System;
using UnityEngine;

namespace WelnoVan
{
	[Serializable]
	public class PauseController : MonoBehaviour
	{
		public bool activatePause;
	}
}
