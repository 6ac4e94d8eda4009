/*
 * Spins the object at set degrees per second about each axis, starting from its parent's
 * orientation.
 */
using UnityEngine;

[System.Serializable]
public class ObjectSpin : MonoBehaviour {
    public float DegreesX;
    public float DegreesY;
    public float DegreesZ;

	public virtual void Start() {
		transform.localRotation = Quaternion.identity;
	}
	
	public virtual void Update() {
		// Scaling by deltaTime makes the rate per second rather than per frame.
		transform.Rotate(DegreesX * Time.deltaTime , DegreesY * Time.deltaTime , DegreesZ * Time.deltaTime);
	}
}
