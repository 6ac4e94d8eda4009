/*
 * Adds or removes camera image effects according to the name of the current quality level. On
 * "Ultra" it adds SSAO to the main script's object, bloom to the background camera, and depth of
 * field plus bloom to the map camera if one exists. On "Fantastic" it adds no new effects except
 * the blur. On any other level it removes the blur. On both of those levels it also strips the
 * SSAO, the background bloom and the map camera's effects. When the Options screen is visible, the
 * blur is placed on the map camera, or on /CameraM when no map camera exists. Shaders and textures
 * for every created effect come from this component's inspector fields.
 */
using System;
using UnityEngine;

[Serializable]
public class ApplyEffects : MonoBehaviour
{
	public Shader m_SSAOShader;

	public Texture2D m_RandomTexture;

	public Shader dofHdrShader;

	public Shader dx11BokehShader;

	public Shader fastBloomShader;

	public Shader blurShader;

	public Texture2D lensFlareVignetteMask;

	public Shader lensFlareShader;

	public Shader screenBlendShader;

	public Shader blurAndFlaresShader;

	public Shader brightPassFilterShader;

	/// <summary>
	/// Each add path first calls GetComponent and configures only a freshly added component.
	/// Calling this again therefore never duplicates an effect, and it leaves an existing one with
	/// whatever settings it already has.
	/// </summary>
	public virtual void AplicarEfectos()
	{
		// Kept as a float but cast to int on assignment, so every Blur created here gets 2
		// iterations.
		float blurIterations = 2f;
		var mainScript = MainScript.Instance();
		GameObject mainObject = mainScript.gameObject;
		GameObject cameraBackground = GameObject.Find("/Camera/CameraBackground");
		GameObject cameraMapa = GameObject.Find("/cameraMapa");
		// Compares the level's name string, not its index, so renaming quality levels changes
		// which branch runs.
		if (QualitySettings.names[QualitySettings.GetQualityLevel()].Equals("Ultra"))
		{
			SSAOEffect ssaoEffect = (SSAOEffect)mainObject.GetComponent(typeof(SSAOEffect));
			if (ssaoEffect == null)
			{
				ssaoEffect = (SSAOEffect)mainObject.AddComponent(typeof(SSAOEffect));
				ssaoEffect.m_Radius = 0.4f;
				ssaoEffect.m_SampleCount = SSAOEffect.SSAOSamples.Medium;
				ssaoEffect.m_OcclusionIntensity = 0.75f;
				ssaoEffect.m_Blur = 2;
				ssaoEffect.m_Downsampling = 2;
				ssaoEffect.m_OcclusionAttenuation = 1f;
				ssaoEffect.m_MinZ = 0.01f;
				ssaoEffect.m_SSAOShader = m_SSAOShader;
				ssaoEffect.m_RandomTexture = m_RandomTexture;
			}
			FastBloom backgroundBloom = (FastBloom)cameraBackground.GetComponent(typeof(FastBloom));
			if (backgroundBloom == null)
			{
				backgroundBloom = (FastBloom)cameraBackground.AddComponent(typeof(FastBloom));
				backgroundBloom.threshhold = 0.25f;
				backgroundBloom.intensity = 0.5f;
				backgroundBloom.blurSize = 2f;
				backgroundBloom.resolution = FastBloom.Resolution.Low;
				backgroundBloom.blurIterations = 1;
				backgroundBloom.blurType = FastBloom.BlurType.Standard;
				backgroundBloom.fastBloomShader = fastBloomShader;
				backgroundBloom.CheckResources();
			}
			DepthOfFieldScatter depthOfFieldScatter = null;
			FastBloom fastBloom = null;
			// Without a map camera, depth of field and map bloom are skipped entirely rather than
			// placed elsewhere.
			if (cameraMapa != null)
			{
				depthOfFieldScatter = (DepthOfFieldScatter)cameraMapa.GetComponent(typeof(DepthOfFieldScatter));
				fastBloom = (FastBloom)cameraMapa.GetComponent(typeof(FastBloom));
				if (depthOfFieldScatter == null)
				{
					depthOfFieldScatter = (DepthOfFieldScatter)cameraMapa.AddComponent(typeof(DepthOfFieldScatter));
					Debug.Log(depthOfFieldScatter);
					depthOfFieldScatter.visualizeFocus = false;
					depthOfFieldScatter.focalLength = 30f;
					depthOfFieldScatter.focalSize = 0.35f;
					depthOfFieldScatter.aperture = 10f;
					depthOfFieldScatter.focalTransform = null;
					depthOfFieldScatter.maxBlurSize = 2f;
					depthOfFieldScatter.highResolution = false;
					// Uses the DX11 bokeh blur only where the component reports support; otherwise
					// it uses disc blur.
					if (depthOfFieldScatter.Dx11Support())
					{
						depthOfFieldScatter.blurType = DepthOfFieldScatter.BlurType.DX11;
					}
					else
					{
						depthOfFieldScatter.blurType = DepthOfFieldScatter.BlurType.DiscBlur;
					}
					depthOfFieldScatter.blurSampleCount = DepthOfFieldScatter.BlurSampleCount.High;
					depthOfFieldScatter.nearBlur = false;
					depthOfFieldScatter.foregroundOverlap = 1f;
					depthOfFieldScatter.dofHdrShader = dofHdrShader;
					depthOfFieldScatter.dx11BokehShader = dx11BokehShader;
					depthOfFieldScatter.CheckResources();
				}
				if (fastBloom == null)
				{
					fastBloom = (FastBloom)cameraMapa.AddComponent(typeof(FastBloom));
					fastBloom.threshhold = 0.25f;
					fastBloom.intensity = 0.09f;
					fastBloom.blurSize = 1f;
					fastBloom.resolution = FastBloom.Resolution.Low;
					fastBloom.blurIterations = 1;
					fastBloom.blurType = FastBloom.BlurType.Standard;
					fastBloom.fastBloomShader = fastBloomShader;
					fastBloom.CheckResources();
				}
			}
			Debug.Log(Options.Instance().isVisible);
			// The blur is added only while Options is visible; /CameraM is searched for only when
			// /cameraMapa was not found.
			if (Options.Instance().isVisible)
			{
				if (cameraMapa != null)
				{
					var mapBlur = (Blur)cameraMapa.GetComponent(typeof(Blur));
					if (mapBlur == null)
					{
						mapBlur = (Blur)cameraMapa.AddComponent(typeof(Blur));
						mapBlur.enabled = true;
						mapBlur.downsample = 1;
						mapBlur.blurSize = 3f;
						mapBlur.blurIterations = (int)blurIterations;
						mapBlur.blurType = Blur.BlurType.StandardGauss;
						mapBlur.blurShader = blurShader;
					}
				}
				else
				{
					GameObject cameraM = GameObject.Find("/CameraM");
					if (cameraM != null)
					{
						var cameraMBlur = (Blur)cameraM.GetComponent(typeof(Blur));
						if (cameraMBlur == null)
						{
							cameraMBlur = (Blur)cameraM.AddComponent(typeof(Blur));
							cameraMBlur.enabled = true;
							cameraMBlur.downsample = 1;
							cameraMBlur.blurSize = 3f;
							cameraMBlur.blurIterations = (int)blurIterations;
							cameraMBlur.blurType = Blur.BlurType.StandardGauss;
							cameraMBlur.blurShader = blurShader;
						}
					}
				}
			}
		}
		else
		{
			// After this branch, execution continues to the removal code below, so "Fantastic"
			// ends with at most a blur and no SSAO, bloom or depth of field.
			if (QualitySettings.names[QualitySettings.GetQualityLevel()].Equals("Fantastic"))
			{
				if (Options.Instance().isVisible)
				{
					if (cameraMapa != null)
					{
						var mapBlur = (Blur)cameraMapa.GetComponent(typeof(Blur));
						if (mapBlur == null)
						{
							mapBlur = (Blur)cameraMapa.AddComponent(typeof(Blur));
							mapBlur.enabled = true;
							mapBlur.downsample = 1;
							mapBlur.blurSize = 3f;
							mapBlur.blurIterations = (int)blurIterations;
							mapBlur.blurType = Blur.BlurType.StandardGauss;
							mapBlur.blurShader = blurShader;
						}
					}
					else
					{
						GameObject cameraM = GameObject.Find("/CameraM");
						if (cameraM != null)
						{
							var cameraMBlur = (Blur)cameraM.GetComponent(typeof(Blur));
							if (cameraMBlur == null)
							{
								cameraMBlur = (Blur)cameraM.AddComponent(typeof(Blur));
								cameraMBlur.enabled = true;
								cameraMBlur.downsample = 1;
								cameraMBlur.blurSize = 3f;
								cameraMBlur.blurIterations = (int)blurIterations;
								cameraMBlur.blurType = Blur.BlurType.StandardGauss;
								cameraMBlur.blurShader = blurShader;
							}
						}
					}
				}
			}
			else if (Options.Instance().isVisible)
			{
				// Below "Fantastic", an open Options screen removes an existing blur instead of
				// adding one.
				Debug.Log("AAAA");
				if (cameraMapa != null)
				{
					Debug.Log("BBBB");
					var mapBlur = (Blur)cameraMapa.GetComponent(typeof(Blur));
					if (mapBlur != null)
					{
						Debug.Log("CCCC");
						UnityEngine.Object.Destroy(mapBlur);
					}
				}
				else
				{
					Debug.Log("DDDD");
					GameObject cameraM = GameObject.Find("/CameraM");
					if (cameraM != null)
					{
						Debug.Log("EEEE");
						var cameraMBlur = (Blur)cameraM.GetComponent(typeof(Blur));
						if (cameraMBlur != null)
						{
							Debug.Log("FFFF");
							UnityEngine.Object.Destroy(cameraMBlur);
						}
					}
				}
			}
			// Runs for every level other than "Ultra", after the blur handling above.
			SSAOEffect ssaoEffect = (SSAOEffect)mainObject.GetComponent(typeof(SSAOEffect));
			FastBloom backgroundBloom = (FastBloom)cameraBackground.GetComponent(typeof(FastBloom));
			// The map camera's depth of field and bloom are removed only when its object is active
			// and its Camera is enabled; otherwise they are left in place.
			if (cameraMapa != null && cameraMapa.activeSelf && ((Camera)cameraMapa.GetComponent(typeof(Camera))).enabled)
			{
				var mapDepthOfField = (DepthOfFieldScatter)cameraMapa.GetComponent(typeof(DepthOfFieldScatter));
				var mapBloom = (FastBloom)cameraMapa.GetComponent(typeof(FastBloom));
				if (mapDepthOfField != null)
				{
					// Object.Destroy completes at the end of the current frame, so these
					// components still exist for the rest of this frame.
					UnityEngine.Object.Destroy(mapDepthOfField);
				}
				if (mapBloom != null)
				{
					UnityEngine.Object.Destroy(mapBloom);
				}
			}
			if (ssaoEffect != null)
			{
				UnityEngine.Object.Destroy(ssaoEffect);
			}
			if (backgroundBloom != null)
			{
				UnityEngine.Object.Destroy(backgroundBloom);
			}
		}
	}
}
