using UnityEngine;

public class HideOrNot : MonoBehaviour 
{
	public TipoController tipoControl; 
	private IslaBombaScript mainScript;
	/// <summary>
	/// Guarantees the hint check runs once, on the first frame after the game starts.
	/// </summary>
	private bool started = false;
	
	// Called just after initialization (before Start)
	public virtual void Awake()
	{
		GameObject main = GameObject.Find("/Camera");
		if (!main) {
			Debug.Log("No Camera found");
			return;
		}
		
		mainScript = main.GetComponent(typeof(MainScript)) as IslaBombaScript;		
		if (!mainScript) Debug.Log("No MainScript found");	
	}
	
	// Evaluation done each update, to wait until the game is started and we already know if the user has a pad or not.
	public virtual void Update () 
	{
		// If Awake found no camera or script, mainScript is null and this line throws every frame.
		if(started == false && mainScript.started == true)
		{	
			if(tipoControl == TipoController.Keyboard)
			{				
				// On iOS keyboard hints are always removed; elsewhere only when a controller is
				// connected.
				if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					// Destroy the keyboard letter.
					Debug.Log("Letra de tipo " + tipoControl + " Destruida porque estamos en iOS.");
					Object.Destroy(transform.gameObject);
				}
				else if(mainScript.mogaConnected)  // who won?
				{
					// Destroy the keyboard letter.
					Debug.Log("Letra de tipo " + tipoControl + " Destruida porque no estamos en iOS y hay un mando conectado.");
					Object.Destroy(transform.gameObject);
				}
			}
			else if(tipoControl == TipoController.NormalGamePad)
			{
				if(Application.platform != RuntimePlatform.IPhonePlayer && 
					mainScript.mogaConnected == false)
				{	
					// Destroy only the normal gamepad letter if we dont have one.
					Debug.Log("Letra de tipo " + tipoControl + " Destruida porque no estamos en iOS y no hay un mando conectado.");
					Object.Destroy(transform.gameObject);
				}
			}
			else if(tipoControl == TipoController.OnlyMobile)
			{				
				// Touch hints survive only on iOS with no controller connected.
				if(Application.platform == RuntimePlatform.IPhonePlayer == false || 
					mainScript.mogaConnected == true)  // who won?
				{
					// Destroy only the mobile letter.
					Debug.Log("Letra de tipo " + tipoControl + " Destruida porque no estamos en iOS o no hay un mando conectado.");
					Object.Destroy(transform.gameObject);
				}
			}
			
			// Set even when nothing was destroyed so the surviving hint is not rechecked.
			started = true;
		}
	}
}
