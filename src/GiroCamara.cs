/*
 * Circles the camera around the world origin at radius 50 and height 17.5, always facing the
 * origin, at one radian every 10 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class GiroCamara : MonoBehaviour {
	
	private float startTime;
	
	public GameObject target;
	
	public virtual void  Start ()
	{
		startTime = Time.time;
	}
	
	public virtual void  Update ()
	{
		float tiempo = Time.time - startTime;
		// Restarting the clock every hour, by whole laps, keeps the angle value small without a jump.
		if (tiempo > 3600)
		{
			tiempo %= 2 * Mathf.PI * 10f;
			startTime = Time.time - tiempo;
		}
		// One radian per 10 s makes a lap take about 62.8 s.
		float tiempo2 = tiempo / 10f;
		float x = 50 * Mathf.Cos(tiempo2);
		// Each axis is written back on its own, reading the position again each time.
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		float z = 50 * Mathf.Sin(tiempo2);
		position = transform.position;
		position.z = z;
		transform.position = position;
		float y = 17.5f;
		position = transform.position;
		position.y = y;
		transform.position = position;
		transform.LookAt(Vector3.zero);
	}
	
	public virtual void  Reset ()
	{
		// Restarts the angle at zero, which puts the camera at x = 50, z = 0.
		Start();
	}
}
