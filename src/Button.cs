using System;
using UnityEngine;

/// <summary>
/// Push button that slides along its local z and sends "Activar"/"Desactivar" messages to up to
/// eight linked objects.
/// </summary>
[Serializable]
public class Button : MonoBehaviour {
	
	private bool pulsado;
	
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
		// The rest position is taken from wherever the button sits when it wakes; the pressed
		// position is 0.48 units further along negative local z.
		absoluteStartMarker = transform.localPosition;
		absoluteEndMarker = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.48f);
		// Start and end are swapped so the button begins at rest: endMarker equals the current
		// position, Update sees it already arrived and never divides by the still-zero
		// journeyLength.
		startMarker = absoluteEndMarker;
		endMarker = absoluteStartMarker;
		Debug.Log("Inicializando Botón con StartMarker = " + absoluteStartMarker + " y EndMarker = " + absoluteEndMarker);
	}
	
	public virtual void  Update ()
	{
		// Lerp clamps the fraction to 1. Example: 0.48 units at speed 10 takes 0.048 s, and at
		// speed 5 takes 0.096 s.
		bool condition = Vector3.Distance(transform.localPosition, endMarker) <= 0.01f;
		if (!condition)
		{
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.localPosition = Vector3.Lerp(startMarker, endMarker, fracJourney);
		}
	}
	
	public virtual void  Pulsar ()
	{
		// Only the change from released to pressed acts, so repeated calls while held do nothing.
		bool condition = !pulsado;
		if (condition)
		{
			pulsado = true;
			Debug.Log("Pulsado");
			if (misterio)
			{
				// Needs a root object named "Misterios" that carries a Misterio component.
				Misterio m = (Misterio) GameObject.Find("/Misterios").GetComponent(typeof(Misterio));
				m.SetMisterio(0, true);
				// The effects volume is treated as 0 to 100 and scaled to Unity's 0 to 1.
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
			// With especial19 set, listeners receive "Activar2" instead of "Activar".
			bool condition1 = especial19;
			if (condition1)
			{
				suffix = "2";
			}
			// Slot n is used only when listeners is at least n, so slots beyond the count are
			// ignored even if assigned. The button's own GameObject goes along as the message
			// argument.
			bool condition2 = (listener1 != null) && listeners > 0;
			if (condition2)
			{
				GameObject listener11 = listener1;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener11.SendMessage(message, gameObject);
			}
			bool condition3 = (listener2 != null) && listeners > 1;
			if (condition3)
			{
				GameObject listener21 = listener2;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener21.SendMessage(message, gameObject);
			}
			bool condition4 = (listener3 != null) && listeners > 2;
			if (condition4)
			{
				GameObject listener31 = listener3;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener31.SendMessage(message, gameObject);
			}
			bool condition5 = (listener4 != null) && listeners > 3;
			if (condition5)
			{
				GameObject listener41 = listener4;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener41.SendMessage(message, gameObject);
			}
			bool condition6 = (listener5 != null) && listeners > 4;
			if (condition6)
			{
				GameObject listener51 = listener5;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener51.SendMessage(message, gameObject);
			}
			bool condition7 = (listener6 != null) && listeners > 5;
			if (condition7)
			{
				GameObject listener61 = listener6;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener61.SendMessage(message, gameObject);
			}
			bool condition8 = (listener7 != null) && listeners > 6;
			if (condition8)
			{
				GameObject listener71 = listener7;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener71.SendMessage(message, gameObject);
			}
			bool condition9 = (listener8 != null) && listeners > 7;
			if (condition9)
			{
				GameObject listener81 = listener8;
				string message = "Activar" + suffix;
				GameObject gameObject = base.transform.gameObject;
				listener81.SendMessage(message, gameObject);
			}
		}
	}
	
	public virtual void  NoPulsar ()
	{
		bool condition = pulsado;
		if (condition)
		{
			pulsado = false;
			Debug.Log("No Pulsado");
			bool condition1 = misterio;
			if (condition1)
			{
				// A misterio button is not driven back out and sends no "Desactivar", but pulsado
				// is already cleared.
				return;
			}
			startTime = Time.time;
			startMarker = absoluteEndMarker;
			endMarker = absoluteStartMarker;
			journeyLength = Vector3.Distance(startMarker, endMarker);
			// During Reset the button returns at double speed without telling its listeners.
			bool condition2 = !reseteando;
			if (condition2)
			{
				speed = 5f;
				bool condition3 = (listener1 != null) && listeners > 0;
				if (condition3)
				{
					// Unlike "Activar", this message carries no argument.
					listener1.SendMessage("Desactivar");
				}
				bool condition4 = (listener2 != null) && listeners > 1;
				if (condition4)
				{
					listener2.SendMessage("Desactivar");
				}
				bool condition5 = (listener3 != null) && listeners > 2;
				if (condition5)
				{
					listener3.SendMessage("Desactivar");
				}
				bool condition6 = (listener4 != null) && listeners > 3;
				if (condition6)
				{
					listener4.SendMessage("Desactivar");
				}
				bool condition7 = (listener5 != null) && listeners > 4;
				if (condition7)
				{
					listener5.SendMessage("Desactivar");
				}
				bool condition8 = (listener6 != null) && listeners > 5;
				if (condition8)
				{
					listener6.SendMessage("Desactivar");
				}
				bool condition9 = (listener7 != null) && listeners > 6;
				if (condition9)
				{
					listener7.SendMessage("Desactivar");
				}
				bool condition10 = (listener8 != null) && listeners > 7;
				if (condition10)
				{
					listener8.SendMessage("Desactivar");
				}
			}
			else
			{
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
