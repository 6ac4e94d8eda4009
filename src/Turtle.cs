// The game's turtle: carried by the bird (Kebra) as a kinematic body, then released.
using System;
using UnityEngine;

[Serializable]
public class Turtle : MonoBehaviour
{
	/// <summary>Kebra has already parented the turtle to itself; kinematic, it rides the bird.</summary>
	public virtual void TakeByBird()
	{
		rigidbody.isKinematic = true;
	}

	public virtual void UnTakeByBird()
	{
		transform.parent = null;
		rigidbody.isKinematic = false;
	}
}
