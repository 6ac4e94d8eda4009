/*
 * A collectible sun: entering its trigger collects it once. Collecting fires Desaparecer on
 * circulo and rayitas, disables the collider, plays a sound, reports the pickup to
 * IslaBombaScript, moves the SolPos marker above the sun and adds 1000 points to one of two HUD
 * scores. Afterwards Update fades the child Luz light to zero over 2 seconds and then destroys the
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class Sol : MonoBehaviour
{
	public GameObject circulo;
	public GameObject rayitas;
	public GameObject luz;
	
	private Light _luz;
	private bool destroying;
	private float timeStamp = 0;
	private MainScript mainScript;
	
	public virtual void Start()
	{
		_luz = (Light)transform.Find("Luz").gameObject.GetComponent(typeof(Light));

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
			
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.x = 1e-08f + transform.position.x;
		transform.position = position;

		if (destroying){
			// The fade is linear; for example, 1 second after collection the intensity is 0.5.
			float time = Time.time - timeStamp;
			if (_luz != null)
				_luz.intensity = Mathf.Lerp(1f, 0f, time/2);

			if (time >= 2)
				UnityEngine.Object.Destroy (transform.gameObject);	
		}
	}

	public virtual void Coger()
	{

		// destroying makes any later trigger or call do nothing.
		if (!destroying){
		
			// isEdu is true on the macOS editor, the macOS player and iPhone, and is passed on to
			// both Desaparecer receivers.
			bool isEdu = Application.platform == RuntimePlatform.OSXEditor;
			if (!isEdu)
				isEdu = Application.platform == RuntimePlatform.OSXPlayer;
			if (!isEdu)
				isEdu = Application.platform == RuntimePlatform.IPhonePlayer;
			
			circulo.SendMessage("Desaparecer", isEdu);
			rayitas.SendMessage("Desaparecer", isEdu);
			collider.enabled = false;
			timeStamp = Time.time;
			destroying = true;
			// Renaming happens before CogeSol, so a normal sun is reported as soldesaparece. A
			// name ending in Mapa is passed unchanged, uses the map score and skips sumarPuntos.
			if (!gameObject.name.EndsWith("Mapa"))
				gameObject.name = "soldesaparece";
		
			audio.volume = Preferences.GetFXVolume()/100f;
			audio.Play();
			((IslaBombaScript)mainScript).CogeSol(gameObject.name);

			GameObject.Find("/HUD/MetaObjects/SolPos").transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
			
			if (gameObject.name.EndsWith("Mapa"))
				GameObject.Find("/HUD/MainHUD/Camera/Anchor/Panel2/ScoreSolMapa").GetComponent("ShowPoints").SendMessage("AddPoints", 1000);
			else {
				GameObject.Find("/HUD/MainHUD/Camera/Anchor/Panel2/ScoreSol").GetComponent("ShowPoints").SendMessage("AddPoints", 1000);
				mainScript.sumarPuntos(1000);
			}
			
		}
		
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		Coger();
	}
}
