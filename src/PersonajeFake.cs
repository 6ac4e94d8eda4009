/*
 * Exposes one serialized field of type dire and has no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class PersonajeFake : MonoBehaviour
{
	public dire d;
}
