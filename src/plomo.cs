/*
 * A physics block that can be pushed along z at a fixed speed. It plays a sound and spawns a puff
 * on landing on layer 8 ground, and sends Grogui to kebra while at height 46 or below. It
 * registers with MainScript as resettable; Reset returns it to its start pose and suppresses
 * vertical velocity for 1.6 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Plomo : MonoBehaviour
{
	public GameObject kebra;

	private Quaternion startRotation;
	private Vector3 startPosition;
	private MainScript mainScript;

	private float timeToFall;
	private bool onGround;
	
	private bool empujando;
	private float dir;

	public virtual void Empujar(float _dir)
	{
		dir = _dir;
		empujando = true;
	}

	public virtual void DejarDeEmpujar()
	{
		empujando = false;
	}

	public virtual void Start()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
		transform.parent = null;
		GameObject camObj = GameObject.Find("/Camera");
		
		if(!camObj) {
			Debug.Log ("No Camera found");
		}
		else {
			mainScript = (MainScript)camObj.GetComponent(typeof(MainScript));
			if(!mainScript) {
				Debug.Log ("No MainScript found");
			}
		}
	
		Reset();
		
		mainScript.AddResetableGameObject(gameObject);
	}

	public virtual void Update()
	{
		if (empujando){
			// While pushed, a z speed above or below 1.55 is replaced by 1.55 * dir. A z speed of
			// exactly 0 is left alone, so the push never starts motion on its own.
			if (Mathf.Abs(rigidbody.velocity.z) > 1.55f){
				Vector3 velocity = rigidbody.velocity;
				velocity.z = 1.55f * dir;
				rigidbody.velocity = velocity;
			}
			else if (Mathf.Abs(rigidbody.velocity.z) != 0 && Mathf.Abs(rigidbody.velocity.z) < 1.55f){
				Vector3 velocity = rigidbody.velocity;
				velocity.z = 1.55f * dir;
				rigidbody.velocity = velocity;
			}
		}
		// Until timeToFall, y velocity is zeroed every frame, so the block hovers briefly after a
		// reset.
		if (Time.time < timeToFall){
			Vector3 velocity = rigidbody.velocity;
			velocity.y = 0;
			rigidbody.velocity = velocity;
		}
		Vector3 position = transform.position;
		RaycastHit hit= new RaycastHit();
		// Casts a sphere of radius 1 downward up to 0.56 units, against layer 8 only.
		if (Physics.SphereCast (position,1, -Vector3.up, out hit, 0.56f,1<<8))	
		{
			// onGround makes the sound and puff fire once per landing; it clears when the cast
			// misses.
			if(!onGround) {
				onGround = true;
				audio.volume = Preferences.GetFXVolume()/100;
				audio.Play();
				Vector3 pos = new Vector3 (transform.position.x, transform.position.y - 1, transform.position.z);
				GameObject partic = Instantiate(Resources.Load("Prefabs/Puff"), pos, Quaternion.LookRotation(Vector3.right, Vector3.up)) as GameObject;
				partic.SetActive(true);
				
			}
		}
		else
			onGround = false;
		
		// Grogui is sent on every frame the block stays at or below 46.
		if (this.transform.position.y <= 46f)
			kebra.SendMessage("Grogui");
	}

	public virtual void Reset()
	{
		empujando = false;
		onGround = false;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = startPosition;
		transform.rotation = startRotation;
		
		// timeToFall counts from the moment of the reset.
		timeToFall = Time.time + 1.6f;
	}
}
