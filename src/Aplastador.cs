// The game's crusher: while aplastante is set, crushes ("Aplastar") what enters its trigger.
using System;
using UnityEngine;

[Serializable]
public class Aplastador : MonoBehaviour
{
	public bool aplastante;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (aplastante) other.gameObject.SendMessage("Aplastar");
	}
}
