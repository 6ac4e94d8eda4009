/*
 * Lets the player select a character by clicking this sphere. While MainScript, used as
 * IslaBombaScript, grants control, a left click on non-iPhone platforms casts a ray from the
 * /Camera camera, and a hit on this sphere makes its parent the selected character.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectionSphere : MonoBehaviour
{
	private GameObject mainCamera;
	private MainScript mainScript;

	public virtual void Start()
	{
		mainCamera = GameObject.Find("/Camera");

		if(!mainCamera) {
			Debug.Log ("No Camera found");
		}
		else {
			mainScript = (MainScript)mainCamera.GetComponent(typeof(MainScript));
			if(!mainScript) {
				Debug.Log ("No MainScript found");
			}
		}
	}

	public virtual void Update()
	{
		if (((IslaBombaScript)mainScript).GetControl())
		{
			Vector2 inputTouchPos = new Vector2();
			bool touchedScreen = false;
			
			// GetMouseButtonDown is true only on the frame the button is pressed, so holding the
			// button selects once.
			if (Application.platform != RuntimePlatform.IPhonePlayer && Input.GetMouseButtonDown(0) ) 
			{
				inputTouchPos = Input.mousePosition;
				touchedScreen = true;
			}
			
			if (touchedScreen == true){
				Ray ray = ((Camera)mainCamera.GetComponent(typeof(Camera))).ScreenPointToRay (inputTouchPos);
				RaycastHit hit = new RaycastHit();
				// Collider.Raycast tests only this collider, up to 1000 units, so other objects in
				// between do not block the selection.
				if (this.collider.Raycast (ray, out hit, 1000.0f))
				{
					Debug.Log("Hit detected on object " + name + " at point " + hit.point);
					((IslaBombaScript)mainScript).SetSelectedCharacter(transform.parent.gameObject);
				}
			}
		}
	}
}
