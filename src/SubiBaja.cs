/*
 * Moves the object back and forth between posicion1 and posicion2 in an endless coroutine, waiting
 * pausa1 and pausa2 seconds at the two ends. When conButton is set, every stage waits for Activar,
 * and any move freezes in place after Desactivar. Near each destination the matching Aplastador is
 * armed, and it is disarmed again on arrival. hit1 and hit2 add a sound and particles after
 * reaching posicion2 and posicion1 respectively. Reset disarms both crushers and restarts the
 * cycle.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class SubiBaja : MonoBehaviour
{
	public Vector3 posicion1;
	public Vector3 posicion2;
	public float pausa1;
	public float pausa2;
	public float tiempo1;
	public float tiempo2;
	public bool hit1;
	public bool hit2;
	public AudioClip soundHit;
	public ParticleSystem particulas;
	public GameObject aplastador1;
	public GameObject aplastador2;
	private Aplastador aplas1;
	private Aplastador aplas2;
	private float t;
	
	private bool mov1 = true;
	
	private AudioSource audioSrc;
	
	public bool conButton;
	/// <summary>
	/// Set by Activar and Desactivar; this flag only matters when conButton is true.
	/// </summary>
	private bool activado;
	
	public virtual void Start()
	{
		transform.position = posicion1;
		audioSrc = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audioSrc.loop = false;
		audioSrc.playOnAwake = false;
		audioSrc.clip = soundHit;
		audioSrc.volume = 0.6f;
		
		if (aplastador1)
			aplas1 = aplastador1.GetComponent(typeof(Aplastador))as Aplastador;
		if (aplastador2)
			aplas2 = aplastador2.GetComponent(typeof(Aplastador))as Aplastador;
		Debug.Log(aplas1);
		Debug.Log(aplas2);
		
		// The coroutine is started by name so that Reset can stop and restart it by the same name.
		StartCoroutine("mover");
	}

	public virtual void Reset()
	{
		// Restarting by name begins the cycle again from its pause at posicion1, waiting for the
		// button again and with the crushers unarmed. The position itself is not reset here.
		activado = false;
		if (aplas1) aplas1.aplastante = false;
		if (aplas2) aplas2.aplastante = false;
		StopCoroutine("mover");
		StartCoroutine("mover");
	}

	public virtual void Activar()
	{
		activado = true;
	}

	public virtual void Desactivar()
	{
		activado = false;
	}

	public virtual System.Collections.IEnumerator mover()
	{
		for(;;) {
			
			yield return new WaitForSeconds(pausa1);
			
			while(conButton && !activado)
				yield return null;
			
			t = 0.0f;
			
			while (Vector3.Distance(transform.position, posicion2) > 0.1f)
			{
				// t grows by deltaTime/tiempo1 each frame, so the move takes about tiempo1
				// seconds; for example, tiempo1 = 2 at 60 fps adds about 0.0083 per frame.
				// Vector3.Lerp clamps t at 1, so the position settles on posicion2 and the loop
				// ends once it is within 0.1.
				t += Time.deltaTime / tiempo1;
				transform.position = Vector3.Lerp(posicion1, posicion2, t);
				if (aplas1){
					// The crusher is armed only during the last 0.5 units before posicion2.
					if (Vector3.Distance(transform.position, posicion2) < 0.5f)
						aplas1.aplastante = true;
					else
						aplas1.aplastante = false;
				}
				yield return null;
				
				// Waiting here, after a step, holds the object mid-move until it is activated
				// again.
				while(conButton && !activado)
					yield return null;
			}
			// Disarmed on arrival: the crusher is deadly only while it closes in.
			if (aplas1) aplas1.aplastante = false;
			
			if (hit1){
				if (soundHit) {
					audio.volume = Preferences.GetFXVolume()/100f;
					audio.Play();
				}
				
				if (particulas){
					Instantiate(particulas, new Vector3(posicion1.x, renderer.bounds.min.y, posicion1.z), Quaternion.identity);
				}
			}
			
			t = 0.0f;
			
			yield return new WaitForSeconds(pausa2);
			
			while(conButton && !activado)
				yield return null;
			
			// The return leg mirrors the outbound one, with tiempo2 setting its duration and
			// aplas2 armed within 0.5 of posicion1.
			while (Vector3.Distance(transform.position, posicion1) > 0.1f)
			{
				t += Time.deltaTime / tiempo2;
				transform.position = Vector3.Lerp(posicion2, posicion1, t);
				if (aplas2){
					if (Vector3.Distance(transform.position, posicion1) < 0.5f)
						aplas2.aplastante = true;
					else
						aplas2.aplastante = false;
				}
				yield return null;
				
				while(conButton && !activado)
					yield return null;
			}
			if (aplas2) aplas2.aplastante = false;
			
			if (hit2){
				if (soundHit) {
					audio.volume = Preferences.GetFXVolume()/100f;
					audio.Play();
				}
				
				if (particulas){
					Instantiate(particulas, new Vector3(posicion1.x, renderer.bounds.min.y, posicion1.z), Quaternion.identity);
				}
			}
		}
	}
}
