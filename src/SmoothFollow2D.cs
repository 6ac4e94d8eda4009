// The game's side-view camera follow: smooths the camera's y and z toward its target, keeping x.
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
	public Transform target;
	public float smoothTime = 0.3f;

	private float velocityY;
	private float velocityZ;

	public virtual void SetTarget(Transform t)
	{
		target = t;
	}

	public virtual void LateUpdate()
	{
		if (target == null) return;
		Vector3 p = transform.position;
		p.y = Mathf.SmoothDamp(p.y, target.position.y, ref velocityY, smoothTime);
		p.z = Mathf.SmoothDamp(p.z, target.position.z, ref velocityZ, smoothTime);
		transform.position = p;
	}
}
