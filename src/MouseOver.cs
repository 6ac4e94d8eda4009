/*
 * Sets the cursor once at start: Linux players get the default cursor, and elsewhere the
 * configured texture is applied only when the game is full-screen.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseOver : MonoBehaviour
{
	public Texture2D cursorTexture;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;

	public virtual void Start()
	{
		if (Application.platform == RuntimePlatform.LinuxPlayer){
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		}
		else if (Screen.fullScreen){
			Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		}
	}
}
