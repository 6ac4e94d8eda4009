// Stand-in for Unity Standard Assets' Blur image effect (a renderer, not rebuilt): holds the settings ApplyEffects sets.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public enum BlurType { StandardGauss = 0, SgxGauss = 1 }

	public int downsample = 1;
	public float blurSize = 3.0f;
	public int blurIterations = 2;
	public BlurType blurType = BlurType.StandardGauss;
	public Shader blurShader;
}
