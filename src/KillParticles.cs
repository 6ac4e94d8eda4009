using System;
using WelnoVan;
using UnityEngine;

[Serializable]
public class KillParticles : MonoBehaviour {
	public int timeToDie;
	private float elapsedTime;
	private PauseController pauseController;
	private bool paused;

	public virtual void Start() {
		pauseController = (PauseController)GameObject.Find("/Pause Controller").GetComponent(typeof(PauseController));

		if (transform.name.StartsWith("Explosion") && GetComponent<AudioSource>()) {
			GameObject main = GameObject.Find("/Camera");
			if (!main) {
				Debug.Log("No Camera found");
			} else {
				MainScript ms = (MainScript)main.GetComponent(typeof(MainScript));
				if (!ms) Debug.Log("No MainScript found");

				// Splits the volume across the bombs still left, e.g. 0.8 with 4 left gives 0.2;
				// with zero left the division is by zero.
				audio.volume = audio.volume / ((IslaBombaScript)ms).bombasRestantes;
				// The effects-volume preference is a percentage, so 50 halves the volume.
				audio.volume = audio.volume * (Preferences.GetFXVolume() / 100f);
				audio.Play();
			}
		}
	}

	public virtual void Update() {
		if (pauseController.activatePause && !paused) PauseON();
		if (!pauseController.activatePause && paused) PauseOFF();

		// Time keeps counting while paused, because the paused flag is not checked here.
		elapsedTime += Time.deltaTime;
		if (elapsedTime > timeToDie) {
			Destroy(transform.gameObject);
		}
	}

	public virtual void PauseON() {
		paused = true;
	}

	public virtual void PauseOFF() {
		paused = false;
	}

	public virtual void Kill() {
		Destroy(transform.gameObject);
	}

}
