/*
 * Data-only component with public fields and no methods of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class BombaFake : MonoBehaviour
{
	private Transform _t_;

	public dire d;

	public float length;

	public bool bombaFija;
}
