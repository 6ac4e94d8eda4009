/*
 * Drifts the object along world z at 1.25 units per second, wrapping it from beyond 200 back to
 * -200. Each frame it also turns to face the object found at /Camera.
 */
using System;
using UnityEngine;

[Serializable]
public class Nubes : MonoBehaviour
{
	private Transform theCamera;

	public virtual void Awake()
	{
		GameObject camObj = GameObject.Find("/Camera");

		if(!camObj) {
			Debug.Log ("No Camera found");
		}
		else {
			theCamera = camObj.transform;
		}
	}

	public virtual void Move()
	{
		Vector3 position = transform.position;
		// Scaling by deltaTime keeps the drift speed independent of frame rate.
		position.z = transform.position.z + Time.deltaTime * 1.25f;
		transform.position = position;
		if (transform.position.z > 200){
			Debug.Log("Start");
			position = transform.position;
			position.z = -200;
			transform.position = position;
		}
	}

	public virtual void Update()
	{
		Move();
			
		transform.LookAt(theCamera);
	}
}
