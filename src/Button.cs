/*
 * A pressable button that slides 0.48 units back along its local z axis when pressed and slides
 * back when released, notifying up to eight listener objects. Pulsar and NoPulsar set the lerp
 * markers, start time, distance and speed, and Update moves the button from those values each
 * frame. Pressing sends "Activar" to the listeners and releasing sends "Desactivar". A misterio
 * button stays down after release, and Reset releases without sending messages.
 */
using System;
using UnityEngine;

[Serializable]
public class Button : MonoBehaviour {
	
	/// <summary>
	/// True from Pulsar until the next NoPulsar; both methods check it, so repeated calls in the
	/// same state do nothing.
	/// </summary>
	private bool pulsado;
	
	/// <summary>
	/// Set only while Reset runs, so NoPulsar skips the Desactivar messages.
	/// </summary>
	private bool reseteando;
	
	public bool especial19;
	
	private Vector3 startMarker;
	
	private Vector3 endMarker;
	
	private Vector3 absoluteStartMarker;
	
	private Vector3 absoluteEndMarker;
	
	public float speed;
	
	private float startTime;
	
	private float journeyLength;
	
	public bool misterio;
	
	public int listeners;
	
	public GameObject listener1;
	
	public GameObject listener2;
	
	public GameObject listener3;
	
	public GameObject listener4;
	
	public GameObject listener5;
	
	public GameObject listener6;
	
	public GameObject listener7;
	
	public GameObject listener8;
	
	public Button ()
	{
		speed = 5f;
	}

	public virtual void  Awake ()
	{
		// Rest is the current local position and pressed is 0.48 units back on z. Start and end
		// are set reversed, so the button already sits at endMarker and Update does nothing until
		// a press, even though journeyLength is still zero.
		absoluteStartMarker = transform.localPosition;
		absoluteEndMarker = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.48f);
		startMarker = absoluteEndMarker;
		endMarker = absoluteStartMarker;
		Debug.Log("Inicializando Botón con StartMarker = " + absoluteStartMarker + " y EndMarker = " + absoluteEndMarker);
	}
	
	public virtual void  Update ()
	{
		if (Vector3.Distance(transform.localPosition, endMarker) > 0.01f)
		{
			// Example for a press: journeyLength 0.48 at speed 10 gives a fraction of 1 after
			// 0.048 s. Lerp clamps there, the distance drops below 0.01 and movement stops.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.localPosition = Vector3.Lerp(startMarker, endMarker, fracJourney);
		}
	}
	
	public virtual void  Pulsar ()
	{
		if (!pulsado)
		{
			pulsado = true;
			Debug.Log("Pulsado");
			if (misterio)
			{
				// Needs a root object named Misterios that has a Misterio component.
				Misterio m = (Misterio) GameObject.Find("/Misterios").GetComponent(typeof(Misterio));
				m.SetMisterio(0, true);
				audio.volume = Preferences.GetFXVolume() / 100f;
				audio.Play();
			}
			startTime = Time.time;
			startMarker = absoluteStartMarker;
			endMarker = absoluteEndMarker;
			journeyLength = Vector3.Distance(startMarker, endMarker);
			speed = 10f;
			Debug.Log("listeners=" + listeners + ", listener1=" + listener1);
			string suffix = string.Empty;
			if (especial19)
			{
				suffix = "2";
			}
			// Only the first `listeners` slots are used, so with listeners = 3 only listener1 to
			// listener3 are told. Empty slots are skipped, and values above 8 still stop at
			// listener8.
			if (listener1 != null && listeners > 0)
			{
				listener1.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener2 != null && listeners > 1)
			{
				listener2.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener3 != null && listeners > 2)
			{
				listener3.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener4 != null && listeners > 3)
			{
				listener4.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener5 != null && listeners > 4)
			{
				listener5.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener6 != null && listeners > 5)
			{
				listener6.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener7 != null && listeners > 6)
			{
				listener7.SendMessage("Activar" + suffix, gameObject);
			}
			if (listener8 != null && listeners > 7)
			{
				listener8.SendMessage("Activar" + suffix, gameObject);
			}
		}
	}
	
	public virtual void  NoPulsar ()
	{
		if (pulsado)
		{
			pulsado = false;
			Debug.Log("No Pulsado");
			if (misterio)
			{
				// Returning before the markers change leaves a misterio button in its pressed
				// position.
				return;
			}
			startTime = Time.time;
			startMarker = absoluteEndMarker;
			endMarker = absoluteStartMarker;
			journeyLength = Vector3.Distance(startMarker, endMarker);
			if (!reseteando)
			{
				speed = 5f;
				if (listener1 != null && listeners > 0)
				{
					listener1.SendMessage("Desactivar");
				}
				if (listener2 != null && listeners > 1)
				{
					listener2.SendMessage("Desactivar");
				}
				if (listener3 != null && listeners > 2)
				{
					listener3.SendMessage("Desactivar");
				}
				if (listener4 != null && listeners > 3)
				{
					listener4.SendMessage("Desactivar");
				}
				if (listener5 != null && listeners > 4)
				{
					listener5.SendMessage("Desactivar");
				}
				if (listener6 != null && listeners > 5)
				{
					listener6.SendMessage("Desactivar");
				}
				if (listener7 != null && listeners > 6)
				{
					listener7.SendMessage("Desactivar");
				}
				if (listener8 != null && listeners > 7)
				{
					listener8.SendMessage("Desactivar");
				}
			}
			else
			{
				// A reset sends no messages and returns the button at the faster press speed.
				speed = 10f;
			}
		}
	}
	
	public virtual void  Reset ()
	{
		reseteando = true;
		NoPulsar();
		reseteando = false;
	}
}
