// Stand-in for Unity Standard Assets' SSAOEffect image effect (a renderer, not rebuilt): holds the settings ApplyEffects sets.
using UnityEngine;

public class SSAOEffect : MonoBehaviour
{
	public enum SSAOSamples { Low = 0, Medium = 1, High = 2 }

	public float m_Radius = 0.4f;
	public SSAOSamples m_SampleCount = SSAOSamples.Medium;
	public float m_OcclusionIntensity = 1.5f;
	public int m_Blur = 2;
	public int m_Downsampling = 2;
	public float m_OcclusionAttenuation = 1.0f;
	public float m_MinZ = 0.01f;
	public Shader m_SSAOShader;
	public Texture2D m_RandomTexture;
}
