/*
 * Keeps a physics-driven object anchored at its starting local x and y while z stays free, and
 * limits how far it may tilt: x and y rotation stay within 25 degrees of zero and z within 2.5.
 * Destroying it also destroys the linked rana object.
 */
using System;
using UnityEngine;

[Serializable]
public class Nenufar : MonoBehaviour
{
	private Vector3 pos;
	public GameObject rana;
	
	public virtual void Start()
	{
		pos = transform.localPosition;
	}

	public virtual void OnDestroy()
	{
		if (rana != null){
			UnityEngine.Object.Destroy(rana);
		}
	}

	public virtual void Update()
	{
		Vector3 localPos = transform.localPosition;
		// x and y are each written back separately from the position saved in Start.
		localPos.y = pos.y;
		transform.localPosition = localPos;

		localPos = transform.localPosition;
		localPos.x = pos.x;
		transform.localPosition = localPos;

		// Euler angles are reported in the range 0 to 360, so a value above 25 and below 335 means
		// a tilt beyond 25 degrees in either direction.
		if (transform.localRotation.eulerAngles.x > 25 && transform.localRotation.eulerAngles.x < 335){
			Quaternion rotation = transform.localRotation;
			Vector3 euler = rotation.eulerAngles;
			// Values of 180 or more are negative tilts and snap to 335; smaller ones snap to 25.
			// For example, 40 becomes 25 and 300 becomes 335.
			euler.x = euler.x >= 180 ? Mathf.Clamp( euler.x, 335f, 359.9f ) : Mathf.Clamp( euler.x, 0, 25f );
			rotation.eulerAngles = euler;
			transform.localRotation = rotation;
			// Zeroing that axis's angular velocity keeps the rigidbody from immediately spinning
			// the object past the limit again.
			Vector3 angular = rigidbody.angularVelocity;
			angular.x = 0;
			rigidbody.angularVelocity = angular;
		}
		
		if (transform.localRotation.eulerAngles.y > 25 && transform.localRotation.eulerAngles.y < 335){
			Quaternion rotation = transform.localRotation;
			Vector3 euler = rotation.eulerAngles;
			euler.y = euler.y >= 180 ? Mathf.Clamp( euler.y, 335f, 359.9f ) : Mathf.Clamp( euler.y, 0, 25f );
			rotation.eulerAngles = euler;
			transform.localRotation = rotation;
			Vector3 angular = rigidbody.angularVelocity;
			angular.y = 0;
			rigidbody.angularVelocity = angular;
		}

		// Same rule with a tighter 2.5-degree band for z.
		if (transform.localRotation.eulerAngles.z > 2.5f && transform.localRotation.eulerAngles.z < 357.5f){
			Quaternion rotation = transform.localRotation;
			Vector3 euler = rotation.eulerAngles;
			euler.z = euler.z >= 180 ? Mathf.Clamp( euler.z, 357.5f, 359.9f ) : Mathf.Clamp( euler.z, 0, 2.5f );
			rotation.eulerAngles = euler;
			transform.localRotation = rotation;
			Vector3 angular = rigidbody.angularVelocity;
			angular.z = 0;
			rigidbody.angularVelocity = angular;
		}
	}
}
