// Stand-in for the Suimono water plug-in's fx_splashEffects (per-object splash settings): only what SuimonoObject reads.
using UnityEngine;

public class fx_splashEffects : MonoBehaviour
{
	public static float setSplashRingsTimer = 0.1f;
	public float splashRingsSize = 0.2f;
	public float splashRingsRotation;
	public bool alwaysEmitRipples;
}
