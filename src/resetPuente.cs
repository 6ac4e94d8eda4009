/*
 * Registers with MainScript as resettable. When the object's local x is above -40, Activar sends
 * SepararJointObjects to puenteStart, moves the object to world x -100 and plays a sound. Reset
 * restores only the starting local x.
 */
using System;
using UnityEngine;

[Serializable]
public class ResetPuente : MonoBehaviour
{
	private MainScript mainScript;
	public GameObject puenteStart;
	private Vector3 startPosition;

	public virtual void Awake()
	{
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
		// Registration happens in Awake, before Start records startPosition.
		mainScript.AddResetableGameObject(gameObject);
	}

	public virtual void Start()
	{
		startPosition = transform.localPosition;
	}

	public virtual void Activar(GameObject bot)
	{
		if (transform.localPosition.x > -40){
			puenteStart.SendMessage("SepararJointObjects");
			Vector3 position = transform.position;
			position.x = -100;
			transform.position = position;
			audio.volume = Preferences.GetFXVolume()/100f;
			audio.Play();
		}
	}

	public virtual void Desactivar()
	{
	}
	
	public virtual void Reset()
	{
		// Only x is restored; y and z keep whatever values they hold at the time.
		Vector3 localPos = transform.localPosition;
		localPos.x = startPosition.x;
		transform.localPosition = localPos;
	}
}
