/*
 * Drives a pushable box from its rigidbody velocity each frame. While falling fast, it sends
 * Aplastar to whatever a downward sphere cast hits. On landing it plays a sound and spawns a
 * half-scale puff prefab. While pushed, it holds a fixed sideways speed and loops a push sound.
 * Callers start a push with Empujar and a direction, and stop it with DejarDeEmpujar.
 */
using System;
using UnityEngine;

[Serializable]
public class Caja : MonoBehaviour
{
	private bool cayendo;

	private bool empujando;

	private bool enAgua;

	private float dir;

	public AudioClip sonidoCaer;

	public AudioClip sonidoEmpujar;

	public virtual void Start()
	{
	}

	public virtual void Reset()
	{
		cayendo = false;
		enAgua = false;
	}

	public virtual void Empujar(float _dir)
	{
		dir = _dir;
		empujando = true;
	}

	public virtual void DejarDeEmpujar()
	{
		empujando = false;
	}

	public virtual void Update()
	{
		// Below -1.5 vertical speed, z motion is cleared so the box drops straight. Past -2.5 it
		// counts as falling.
		if (rigidbody.velocity.y < -1.5f)
		{
			Vector3 velocity = rigidbody.velocity;
			velocity.z = 0f;
			rigidbody.velocity = velocity;
			if (rigidbody.velocity.y < -2.5f)
			{
				cayendo = true;
				RaycastHit hit = default(RaycastHit);
				bool hitBelow = Physics.SphereCast(transform.position, 0.75f, -Vector3.up, out hit, 1.5f, 2048);
				if (hitBelow && !((IslaBombaScript)MainScript.Instance()).GetDerrota())
				{
					hit.collider.gameObject.SendMessage("Aplastar");
				}
			}
		}
		else
		{
			// A landing is when vertical speed rises above -0.25 after a fall. In water, cayendo
			// stays true, so no landing plays and pushing stays blocked.
			if (rigidbody.velocity.y > -0.25f && cayendo && !enAgua)
			{
				cayendo = false;
				audio.clip = sonidoCaer;
				audio.loop = false;
				audio.volume = 0.6f * (Preferences.GetFXVolume() / 100f);
				audio.Play();
				Vector3 position = transform.position;
				position.y -= 1.2f;
				position.z -= 0.8f;
				var puff = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/SuperPuff"), position, Quaternion.identity) as GameObject;
				puff.transform.localScale = puff.transform.localScale / 2f;
			}
		}
		// Upward speed above 0.1 is cleared, so the box never rises.
		if (rigidbody.velocity.y > 0.1f)
		{
			Vector3 velocity = rigidbody.velocity;
			velocity.y = 0f;
			rigidbody.velocity = velocity;
		}
		if (empujando && !cayendo)
		{
			// Any nonzero z speed is snapped to 1.55 times dir (dir -1 gives -1.55). A box with
			// zero z speed is left still.
			if (Mathf.Abs(rigidbody.velocity.z) > 1.55f)
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.z = 1.55f * dir;
				rigidbody.velocity = velocity;
			}
			if (Mathf.Abs(rigidbody.velocity.z) > 0f && Mathf.Abs(rigidbody.velocity.z) < 1.55f)
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.z = 1.55f * dir;
				rigidbody.velocity = velocity;
			}
			if (!audio.isPlaying)
			{
				audio.clip = sonidoEmpujar;
				audio.loop = true;
				audio.volume = 0.5f * (Preferences.GetFXVolume() / 100f);
				audio.Play();
			}
		}
		else if (audio.isPlaying && audio.clip == sonidoEmpujar)
		{
			audio.Stop();
		}
	}

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		// Water is any layer-0 object whose name starts with "Rain".
		if (collisionInfo.gameObject.layer == 0 && collisionInfo.gameObject.name.StartsWith("Rain"))
		{
			Debug.Log("Caja al agua!!!");
			enAgua = true;
		}
	}
}
