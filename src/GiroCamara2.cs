/*
 * Circles the camera around a target object at a set distance and angular speed, keeping the
 * camera's own height. It faces a point 1.25 units above the target, and target must be assigned
 * because Update reads it every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class GiroCamara2 : MonoBehaviour {
	
	private float startTime;
	
	public GameObject target;
	
	public float distance;
	
	public float velocidad;
	
	public GiroCamara2 ()
	{
		distance = 5f;
		velocidad = 0.25f;
	}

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
			// 2π / velocidad is one lap in seconds, about 25.1 s at the default 0.25.
			tiempo %= 2 * Mathf.PI / velocidad;
			startTime = Time.time - tiempo;
		}
		// The angle in radians grows at velocidad radians per second.
		float tiempo2 = tiempo * velocidad;
		float x = target.transform.position.x + distance * Mathf.Cos(tiempo2);
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		float z = target.transform.position.z + distance * Mathf.Sin(tiempo2);
		position = transform.position;
		position.z = z;
		transform.position = position;
		Vector3 lookPoint = new Vector3(target.transform.position.x, target.transform.position.y + 1.25f, target.transform.position.z);
		transform.LookAt(lookPoint);
	}
	
	public virtual void  Reset ()
	{
		// Restarts the angle at zero, which places the camera on the +x side of the target.
		Start();
	}
}
