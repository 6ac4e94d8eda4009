/*
 * Destroys its game object once more than timeToDie seconds of unpaused time have passed, checking
 * the pause controller every frame. At start, objects named "Explosion…" that have an AudioSource
 * play their sound at a scaled volume. Update relies on Start having found the pause controller.
 */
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
				// the last bomb (none left) keeps the whole volume.
				audio.volume = audio.volume / Mathf.Max(1, ((IslaBombaScript)ms).bombasRestantes);
				// The preference is read as a percentage, e.g. 50 halves the volume.
				audio.volume = audio.volume * (Preferences.GetFXVolume() / 100f);
				audio.Play();
			}
		}
	}

	public virtual void Update() {
		if (pauseController.activatePause && !paused) PauseON();
		if (!pauseController.activatePause && paused) PauseOFF();

		// Time stops counting while paused.
		if (!paused) elapsedTime += Time.deltaTime;
		// With timeToDie 0, the first unpaused frame with nonzero deltaTime destroys the object.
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

	/// <summary>
	/// Destroys the object at once, whatever the timer or pause state.
	/// </summary>
	public virtual void Kill() {
		Destroy(transform.gameObject);
	}

}
