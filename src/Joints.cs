using UnityEngine;

public class Joints : MonoBehaviour 
{	
	// MEMBER METHODS /////////////////////////////////////////////////////////////////
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Bomba")
		{
			// From then on, physics no longer reports collisions between this collider and that
			// one.
			Physics.IgnoreCollision(collision.collider, collider);
			Debug.Log("Ignoring");
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////////
}
