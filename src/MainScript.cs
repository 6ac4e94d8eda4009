// The game's level controller on "/Camera": level state, resettable objects, camera zooms and points.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MainScript : MonoBehaviour
{
	private static MainScript instance;

	public int level;
	public bool derrota;
	public bool victoria;
	public Vector3 explosition;
	public GroundScript.TimeOfDay timeOfDay;
	public int puntos;
	public Vector3 otroZoomOut;
	public Vector3 otroZoomOut2;
	/// <summary>Seconds before a delayed return of the camera to the selected character.</summary>
	public float delay = 2f;
	public GameObject selectedCharacter;

	private readonly List<GameObject> resetables = new List<GameObject>();

	public static MainScript Instance()
	{
		if (instance == null)
		{
			GameObject cam = GameObject.Find("/Camera");
			instance = cam != null ? cam.GetComponent(typeof(MainScript)) as MainScript : null;
		}
		return instance;
	}

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual Vector3 GetExplosition()
	{
		return explosition;
	}

	public virtual GroundScript.TimeOfDay GetTimeOfDay()
	{
		return timeOfDay;
	}

	public virtual void AddResetableGameObject(GameObject go)
	{
		if (!resetables.Contains(go)) resetables.Add(go);
	}

	/// <summary>Parts with a Reset that do not register themselves; ResetLevel finds them in the scene.</summary>
	private static readonly Type[] resetableTypes = { typeof(Button), typeof(Listener), typeof(SubiBaja), typeof(Caja), typeof(Frog), typeof(GiroCamara), typeof(GiroCamara2) };

	/// <summary>Restarts the level: clears its outcome and sends "Reset" once to every registered or resettable object.</summary>
	public virtual void ResetLevel()
	{
		derrota = false;
		victoria = false;
		explosition = Vector3.zero;
		List<GameObject> targets = new List<GameObject>(resetables);
		foreach (Type type in resetableTypes)
			foreach (Component found in FindObjectsOfType(type))
				if (!targets.Contains(found.gameObject)) targets.Add(found.gameObject);
		foreach (GameObject go in targets)
		{
			if (go != null) go.SendMessage("Reset");
		}
	}

	protected SmoothFollow2D Follow()
	{
		return GetComponent(typeof(SmoothFollow2D)) as SmoothFollow2D;
	}

	public virtual void zoomOut(Vector3 p)
	{
		SmoothFollow2D follow = Follow();
		if (follow != null) follow.SetTarget(null);
		transform.position = p;
	}

	public virtual void BackToZoom()
	{
		SmoothFollow2D follow = Follow();
		if (follow != null) follow.SetTarget(selectedCharacter != null ? selectedCharacter.transform : null);
	}

	public virtual void BackToZoomDelayed()
	{
		CancelInvoke("BackToZoom");
		Invoke("BackToZoom", delay);
	}

	public virtual void BackToTargetDelayed()
	{
		BackToZoomDelayed();
	}

	public virtual void VolverDelOtroZoomOut()
	{
		BackToZoomDelayed();
	}

	public virtual void OtroZoomOut()
	{
		zoomOut(otroZoomOut);
	}

	public virtual void OtroZoomOut2()
	{
		zoomOut(otroZoomOut2);
	}

	public virtual void sumarPuntos(int n)
	{
		puntos += n;
	}
}
