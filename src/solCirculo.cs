/*
 * Spins the sun's circle part at 60 degrees per second, about world x normally or about its own up
 * axis when mapa is set. On the first call with isEdu false, Desaparecer hides the renderers and
 * runs an Atomizer smolder effect whose callback, OnFinish, destroys the object. In any other case
 * the object is destroyed at once.
 */
using System;
using UnityEngine;

[Serializable]
public class SolCirculo : MonoBehaviour
{
	private bool hecho;
	public bool mapa;

	public virtual void Start()
	{
	}

	public virtual void OnFinish()
	{
		UnityEngine.Object.Destroy (transform.gameObject);
	}

	public virtual void Update()
	{
		if(!mapa)
			transform.RotateAround(transform.position, Vector3.right, Time.deltaTime * -60);
		else
			transform.RotateAround(transform.position, transform.up, Time.deltaTime * -60);
	}

	public virtual void Desaparecer(bool isEdu)
	{
		// A second call, with hecho already true, goes straight to OnFinish and destroys the
		// object immediately.
		if (!hecho && !isEdu){
			hecho = true;
			AtomizerEffect atm = Atomizer.CreateEffect();
	
			Smolder smolderTag = new Smolder();
			smolderTag.SmolderColour = new Color32( 255, 255, 17, 146 );
			smolderTag.BurntColour = new Color32( 238, 32, 156, 180 );
			smolderTag.EndColour = new Color32( 0, 0, 0, 0 );
			smolderTag.SmolderDuration = 0.15f;
			smolderTag.BurntDuration = 0.25f;
			smolderTag.Smoothness = 0.21f;
			smolderTag.DispersionForce = 0.27f;
			smolderTag.SmolderSpeed = 4.5f;
			atm = atm.Combine(smolderTag);
			atm.tag = "BorrarInGame";
			Atomizer.Atomize(transform.gameObject, atm, OnFinish);
			Atomizer.GetRenderers(gameObject).ForEach(delegate (Renderer item) { item.enabled = false; });
		}
		else{
			OnFinish();
		}
	}
}
