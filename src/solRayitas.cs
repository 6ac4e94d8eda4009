/*
 * Animates the sun's rays by cross-fading two blend shapes in a 2-second loop. It disappears the
 * same way as the circle part: a smolder Atomizer effect on the first call with isEdu false,
 * otherwise immediate destruction.
 */
using System;
using UnityEngine;

[Serializable]
public class SolRayitas : MonoBehaviour
{
	private SkinnedMeshRenderer shapekeys;
	private float startTime;
	private bool hecho;

	public virtual void Start()
	{
		shapekeys = (SkinnedMeshRenderer)GetComponent(typeof(SkinnedMeshRenderer));
		startTime = Time.time;
	}

	public virtual void OnFinish()
	{
		UnityEngine.Object.Destroy (transform.gameObject);
	}
	
	public virtual void Update()
	{
		// For example, at 0.25 s shape 0 is 25 and shape 1 is 75; at 1.25 s shape 0 is 75 and
		// shape 1 is 25. Once 2 s pass, the clock restarts.
		float time = Time.time - startTime;
		if (time < 2){
			if (time < 1){
				shapekeys.SetBlendShapeWeight(0, Mathf.Lerp(0f, 100f, time));
				shapekeys.SetBlendShapeWeight(1, Mathf.Lerp(100f, 0f, time));
			}
			else{
				shapekeys.SetBlendShapeWeight(0, Mathf.Lerp(100f, 0f, time-1f));
				shapekeys.SetBlendShapeWeight(1, Mathf.Lerp(0f, 100f, time-1f));		
			}
		}
		else{
			// Restarting from the current time means the frame that crosses 2 s sets no weights.
			startTime = Time.time;
		}
	}

	public virtual void Desaparecer(bool isEdu)
	{
		// hecho allows only one effect; a repeat call, or any call with isEdu true, destroys the
		// object at once through OnFinish.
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
			Atomizer.Atomize(gameObject, atm, OnFinish);
			Atomizer.GetRenderers(gameObject).ForEach(delegate (Renderer item) { item.enabled = false; });
		}
		else{
			OnFinish();
		}
	}
}
