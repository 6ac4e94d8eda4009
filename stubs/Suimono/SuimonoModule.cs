// Stand-in for the Suimono water plug-in's SuimonoModule (scene-wide module on "SUIMONO_Module"): only what SuimonoObject calls.
using UnityEngine;

public class SuimonoModule : MonoBehaviour
{
	public int unityVersionIndex;
	public bool useUVReversal;
	public bool alwaysEmitRipples;

	// Unit direction (cos, sin) of an angle given in degrees.
	public Vector2 SuimonoConvertAngleToDegrees(float degrees)
	{
		float rad = degrees * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
	}

	// Height of the scene's water surface object ("Suimono_Object"); 0 when there is none.
	public float SuimonoGetHeight(Vector3 position, string heightType)
	{
		GameObject surface = GameObject.Find("Suimono_Object");
		return surface != null ? surface.transform.position.y : 0f;
	}

	// Plays through the module's AudioSource, moved to position as Suimono moves its sound object, at volume vol.z.
	public void AddSound(string soundType, Vector3 position, Vector3 vol)
	{
		AudioSource source = audio;
		if (source == null) return;
		source.transform.position = position;
		source.volume = vol.z;
		source.Play();
	}
}
