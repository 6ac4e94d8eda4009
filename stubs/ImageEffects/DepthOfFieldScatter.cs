// Stand-in for Unity Standard Assets' DepthOfFieldScatter image effect (a renderer, not rebuilt): holds the settings ApplyEffects sets.
using UnityEngine;

public class DepthOfFieldScatter : MonoBehaviour
{
	public enum BlurType { DiscBlur = 0, DX11 = 1 }
	public enum BlurSampleCount { Low = 0, Medium = 1, High = 2 }

	public bool visualizeFocus;
	public float focalLength = 10.0f;
	public float focalSize = 0.05f;
	public float aperture = 11.5f;
	public Transform focalTransform;
	public float maxBlurSize = 2.0f;
	public bool highResolution;
	public BlurType blurType = BlurType.DiscBlur;
	public BlurSampleCount blurSampleCount = BlurSampleCount.High;
	public bool nearBlur;
	public float foregroundOverlap = 1.0f;
	public Shader dofHdrShader;
	public Shader dx11BokehShader;

	public bool CheckResources()
	{
		return dofHdrShader != null;
	}

	// This host's graphics device has no DX11.
	public bool Dx11Support()
	{
		return false;
	}
}
