/*
 * Removes its own GameObject on wake unless rapida is nonzero or versionFeria is set, and
 * fullVersion is off.
 */
using UnityEngine;

public class CheckRapida : MonoBehaviour 
{
	public virtual void Awake()
	{
		IslaBombaScript mainScript = GameObject.Find("/Camera").GetComponent(typeof(MainScript)) as IslaBombaScript;
		
		if((mainScript.rapida == 0 && mainScript.versionFeria == false)
			|| mainScript.fullVersion)
			{
				Object.Destroy(gameObject);
			}
	}
}
