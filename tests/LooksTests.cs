/*
 * Tests how the level looks: which camera effects each quality level adds or removes, the day,
 * night and evening materials of ground and background, the two orbiting cameras, drifting clouds
 * and a spinning object. Nivel sets a quality level by name from the project's seven-name list.
 * Efectos builds a scene with the main camera, a background camera under it, a menu camera and
 * visible options, then adds ApplyEffects with its shaders. En finds a component by object path,
 * and Pieza adds a child renderer with fresh Diffuse materials. The asserts use exact or
 * near-exact values, so the scripts are expected to write these numbers directly.
 */
using System;
using UnityEngine;
using Xunit;

public class LooksTests
{
	// The project's quality levels: Unity's six with "Ultra" above "Fantastic".
	static void Nivel(string nombre)
	{
		QualitySettings.names = new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic", "Ultra" };
		// Names are replaced on each call, and the level is the position of the name in that list,
		// so "Ultra" is level 6. Callers pass only names from the list.
		QualitySettings.SetQualityLevel(Array.IndexOf(QualitySettings.names, nombre));
	}

	static ApplyEffects Efectos(string nivel, string camaraMenu)
	{
		Scene.New();
		Nivel(nivel);
		// Parented under the "/Camera" made by Scene.New, so it is found as
		// "/Camera/CameraBackground".
		Scene.Add<Camera>("CameraBackground", null, GameObject.Find("/Camera").transform);
		// The menu camera is a root object named either "cameraMapa" or "CameraM". The effects are
		// expected to pick their target by that name.
		Scene.Add<Camera>(camaraMenu);
		Scene.Add<Options>("Options", o => o.isVisible = true);
		return Scene.Add<ApplyEffects>("Efectos", e => {
			e.m_SSAOShader = Shader.Find("SSAO"); e.m_RandomTexture = new Texture2D(4, 4);
			e.fastBloomShader = Shader.Find("FastBloom"); e.blurShader = Shader.Find("Blur"); e.dofHdrShader = Shader.Find("DoF");
		});
	}

	/// <summary>
	/// Returns null when the component is missing, which the removal asserts rely on. It throws if
	/// the object itself is not found.
	/// </summary>
	static T En<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	static Renderer Pieza(string nombre, Transform padre, int materiales)
	{
		var r = Scene.Add<MeshRenderer>(nombre, null, padre);
		var mats = new Material[materiales];
		// Each slot gets its own Diffuse material named after the piece and its index, so shader
		// swaps can be checked one slot at a time.
		for (int i = 0; i < materiales; i++) mats[i] = new Material(Shader.Find("Diffuse")) { name = nombre + i };
		r.sharedMaterials = mats;
		return r;
	}

	[Fact]
	public void UltraAddsTheEffectsAndASecondCallKeepsThem()
	{
		var efectos = Efectos("Ultra", "cameraMapa");
		efectos.AplicarEfectos();
		var ssao = En<SSAOEffect>("/Camera");
		// The SSAO settings are compared as one tuple. Shader and noise texture are expected to be
		// the very objects held by the effects script.
		Assert.Equal((0.4f, SSAOEffect.SSAOSamples.Medium, 0.75f, 2, 2, 1f, 0.01f), (ssao.m_Radius, ssao.m_SampleCount, ssao.m_OcclusionIntensity, ssao.m_Blur, ssao.m_Downsampling, ssao.m_OcclusionAttenuation, ssao.m_MinZ));
		Assert.Same(efectos.m_SSAOShader, ssao.m_SSAOShader);
		Assert.Same(efectos.m_RandomTexture, ssao.m_RandomTexture);
		var fondo = En<FastBloom>("/Camera/CameraBackground");
		Assert.Equal((0.25f, 0.5f, 2f, FastBloom.Resolution.Low, 1, FastBloom.BlurType.Standard), (fondo.threshhold, fondo.intensity, fondo.blurSize, fondo.resolution, fondo.blurIterations, fondo.blurType));
		var dof = En<DepthOfFieldScatter>("/cameraMapa");
		Assert.Equal((DepthOfFieldScatter.BlurType.DiscBlur, DepthOfFieldScatter.BlurSampleCount.High, 30f, 0.35f, 10f), (dof.blurType, dof.blurSampleCount, dof.focalLength, dof.focalSize, dof.aperture));
		Assert.Equal(0.09f, En<FastBloom>("/cameraMapa").intensity);
		var blur = En<Blur>("/cameraMapa");
		Assert.Equal((1, 3f, 2, Blur.BlurType.StandardGauss), (blur.downsample, blur.blurSize, blur.blurIterations, blur.blurType));

		// User edits survive a second call, and it adds no second bloom. So existing effects are
		// kept as they are, not recreated or reset.
		ssao.m_Radius = 1f;
		blur.blurSize = 5f;
		efectos.AplicarEfectos();
		Assert.Equal((1f, 5f), (En<SSAOEffect>("/Camera").m_Radius, En<Blur>("/cameraMapa").blurSize));
		Assert.Single(GameObject.Find("/cameraMapa").GetComponents(typeof(FastBloom)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FantasticKeepsOnlyTheMenuBlurAndTheLowerLevelsDropIt()
	{
		var efectos = Efectos("Ultra", "cameraMapa");
		efectos.AplicarEfectos();
		// A disabled map camera keeps its depth of field and bloom.
		En<Camera>("/cameraMapa").enabled = false;
		Nivel("Fantastic");
		efectos.AplicarEfectos();
		// A frame is needed before the Null checks, since Unity's Destroy takes effect only at the
		// end of the frame.
		Engine.Frame(0.02f);
		Assert.Null(En<SSAOEffect>("/Camera"));
		Assert.Null(En<FastBloom>("/Camera/CameraBackground"));
		Assert.NotNull(En<DepthOfFieldScatter>("/cameraMapa"));
		En<Camera>("/cameraMapa").enabled = true;
		// With the camera enabled again, Fantastic drops depth of field and bloom but keeps the
		// blur. Good then drops the blur as well.
		efectos.AplicarEfectos();
		Engine.Frame(0.02f);
		Assert.Null(En<DepthOfFieldScatter>("/cameraMapa"));
		Assert.Null(En<FastBloom>("/cameraMapa"));
		Assert.NotNull(En<Blur>("/cameraMapa"));
		Nivel("Good");
		efectos.AplicarEfectos();
		Engine.Frame(0.02f);
		Assert.Null(En<Blur>("/cameraMapa"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutAMapCameraTheMenuBlurGoesOnCameraM()
	{
		var efectos = Efectos("Fantastic", "CameraM");
		// Without a map camera, the same blur settings and shader go on CameraM, and Fastest
		// removes them.
		efectos.AplicarEfectos();
		var blur = En<Blur>("/CameraM");
		Assert.Equal((1, 3f, 2, Blur.BlurType.StandardGauss), (blur.downsample, blur.blurSize, blur.blurIterations, blur.blurType));
		Assert.Same(efectos.blurShader, blur.blurShader);
		Nivel("Fastest");
		efectos.AplicarEfectos();
		Engine.Frame(0.02f);
		Assert.Null(En<Blur>("/CameraM"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChangeMaterialDressesTheGroundForDayAndNight()
	{
		Scene.New();
		var suelo = new Material(Shader.Find("Suelo"));
		var nubes = new Material(Shader.Find("Nubes"));
		Texture dia = new Texture2D(1, 1), noche = new Texture2D(1, 1);
		var cm = Scene.Add<ChangeMaterial>("Suelo", c => {
			c.gameObject.AddComponent<MeshRenderer>().sharedMaterial = suelo;
			c.dayTexture = dia; c.nightTexture = noche; c.materialNubes = nubes;
			c.shaderHierbasDay = Shader.Find("HierbaDia"); c.shaderHierbasNight = Shader.Find("HierbaNoche");
		});
		var hierba = Pieza("hierbaArbol1", cm.transform, 2);
		// The flower's Animation has "mecer" as its default clip, and "Flor" is a child that day
		// and night switch on and off.
		var flor = Scene.Add<Animation>("flor", a => a.clip = new AnimationClip { name = "mecer" }, cm.transform);
		var florHija = new GameObject("Flor");
		florHija.transform.parent = flor.transform;
		var seta = new GameObject("seta");
		seta.transform.parent = cm.transform;

		// Day is expected to set the ground's floats, colour, texture and tiling directly on the
		// shared material. It also moves the grass to the day shader, leaving its second slot as
		// Diffuse, shows and plays the flower, moves the mushroom, and sets the clouds' rim power.
		cm.Day();
		Assert.Equal((0.09803922f, 0.3137255f, 24f), (suelo.GetFloat("_RimPower"), suelo.GetFloat("_Shininess"), suelo.mainTextureScale.x));
		Assert.Equal(new Color(0.07058824f, 0.39215687f, 0.0627451f, 0.7058824f), suelo.color);
		Assert.Same(dia, suelo.mainTexture);
		Assert.Equal("HierbaDia", hierba.sharedMaterials[0].shader.name);
		Assert.Equal(0.32156864f, hierba.sharedMaterials[0].color.r);
		Assert.Equal("Diffuse", hierba.sharedMaterials[1].shader.name);
		Assert.True(florHija.activeSelf && flor.IsPlaying("mecer"));
		Assert.Equal(-6.476824f, seta.transform.localPosition.z);
		Assert.Equal(-0.2f, nubes.GetFloat("_RimPower"));

		// Night overwrites every one of the same values, so calling Day and Night in any order
		// leaves no leftovers from the other.
		cm.Night();
		Assert.Equal((0.13725491f, 0.22f, 16f), (suelo.GetFloat("_RimPower"), suelo.GetFloat("_Shininess"), suelo.mainTextureScale.x));
		Assert.Equal(new Color(0.08235294f, 0.34509805f, 0.06666667f, 0.75686276f), suelo.color);
		Assert.Same(noche, suelo.mainTexture);
		Assert.Equal("HierbaNoche", hierba.sharedMaterials[0].shader.name);
		Assert.Equal(0.49411765f, hierba.sharedMaterials[0].color.b);
		Assert.False(florHija.activeSelf || flor.isPlaying);
		Assert.Equal(-4.279069f, seta.transform.localPosition.z);
		Assert.Equal(0.15f, nubes.GetFloat("_RimPower"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChangeMaterial2DressesTheBackgroundForDayEveningAndNight()
	{
		Scene.New();
		var cm = Scene.Add<ChangeMaterial2>("Fondo", c => {
			c.flecosDay = new Material(Shader.Find("Flecos")) { name = "flecosDay" };
			c.flecosNight = new Material(Shader.Find("Flecos")) { name = "flecosNight" };
			c.hierbaDay = new Material(Shader.Find("Hierba"));
			c.hierbaNight = new Material(Shader.Find("Hierba"));
		});
		var raiz = cm.gameObject.AddComponent<MeshRenderer>();
		// Slot 2 of the root starts with the night fringe material, so Day has to swap it.
		raiz.sharedMaterials = new[] { new Material(Shader.Find("Roca")), new Material(Shader.Find("Roca")), cm.flecosNight };
		Transform t = cm.transform;
		Renderer hierba = Pieza("HierbaFondo2", t, 1), colinas = Pieza("Colinas", t, 3), flores = Pieza("FloresFondo1", t, 2), arbol = Pieza("Arbol3D", t, 2);
		Renderer flecos = Pieza("FlecosFondoRevert", t, 1), luces = Pieza("LucesHadiles", t, 1), falsos = Pieza("ArbolesFalsos", t, 2);
		Renderer fondo1 = Pieza("Fondo1", t, 1), fondo2 = Pieza("Fondo2", t, 1), cielo = Pieza("cieloMontain", t, 1);
		var luna = Scene.Add<Light>("LuzLuna", null, t);

		cm.Day();
		Assert.Same(cm.flecosDay, raiz.sharedMaterials[2]);
		// Reading materials makes Unity clone the shared material, giving "flecosDay (Instance)".
		// This shows the shared slot holds the asset itself.
		var propio = raiz.materials[2];
		Assert.Equal("flecosDay (Instance)", propio.name);
		Assert.NotSame(cm.flecosDay, propio);
		Assert.Same(cm.hierbaDay, hierba.sharedMaterial);
		Assert.Same(cm.flecosDay, colinas.sharedMaterials[2]);
		Assert.Equal(new Color(0.62352943f, 0.90588236f, 0.5137255f), flores.sharedMaterials[1].color);
		Assert.Equal(new Color(0.6313726f, 0.60784316f, 0.60784316f), arbol.sharedMaterials[1].color);
		Assert.Equal(0.20784314f, flecos.sharedMaterial.GetColor("_Emission").r);
		Assert.Equal(0.23921569f, luces.sharedMaterial.color.a);
		Assert.Equal(0.043137256f, falsos.sharedMaterials[1].GetColor("_Emission").r);
		Assert.Equal(0.7294118f, fondo1.sharedMaterial.color.r);
		Assert.Equal(0.2f, fondo2.sharedMaterial.GetColor("_Emission").r);
		Assert.Equal("Transparent/Cutout/Soft Edge Unlit", cielo.sharedMaterial.shader.name);
		Assert.Equal(0f, luna.intensity);

		// Night puts back the night fringe and grass, switches the sky shader and lights the moon
		// at 0.7.
		cm.Night();
		Assert.Same(cm.flecosNight, raiz.sharedMaterials[2]);
		Assert.Same(cm.hierbaNight, hierba.sharedMaterial);
		Assert.Same(cm.flecosNight, colinas.sharedMaterials[2]);
		Assert.Equal(new Color(0.27058825f, 0.36862746f, 0.23529412f), flores.sharedMaterials[0].color);
		Assert.Equal(0.8666667f, arbol.sharedMaterials[0].color.r);
		Assert.Equal(0.07450981f, flecos.sharedMaterial.GetColor("_Emission").r);
		Assert.Equal(0.1254902f, luces.sharedMaterial.color.a);
		Assert.Equal(0.1764706f, falsos.sharedMaterials[0].GetColor("_Emission").r);
		Assert.Equal(0.84705883f, fondo1.sharedMaterial.color.b);
		Assert.Equal(0.4117647f, fondo2.sharedMaterial.GetColor("_Emission").b);
		Assert.Equal("Transparent/Cutout/Diffuse", cielo.sharedMaterial.shader.name);
		Assert.Equal(0.7f, luna.intensity);

		// Evening keeps the night grass but uses the day sky and an unlit moon.
		cm.Evening();
		Assert.Same(cm.hierbaNight, hierba.sharedMaterial);
		Assert.Equal("Transparent/Cutout/Soft Edge Unlit", cielo.sharedMaterial.shader.name);
		Assert.Equal(0f, luna.intensity);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTurningCamerasCircleAndLookAtTheirCentres()
	{
		Scene.New();
		var giro = Scene.Add<GiroCamara>("Giro");
		var objetivo = new GameObject("Objetivo");
		objetivo.transform.position = new Vector3(3, 1, 4);
		var giro2 = Scene.Add<GiroCamara2>("Giro2", g => { g.target = objetivo; g.distance = 5; g.velocidad = 0.5f; g.transform.position = new Vector3(0, 2, 0); });
		// The clocks start on the first frame, so t is measured from after it.
		Engine.Frame(0.02f);
		float inicio = Time.time;
		Engine.Run(10f, 0.02f);
		float t = Time.time - inicio;
		// The first camera is expected on a circle of radius 50 at height 17.5, at angle t/10,
		// looking at the origin. The second circles (3,·,4) at radius 5 and 0.5 rad a second,
		// keeps its height of 2 and looks at a point 1.25 above the target.
		Assert.True(Scene.Near(new Vector3(50 * Mathf.Cos(t / 10), 17.5f, 50 * Mathf.Sin(t / 10)), giro.transform.position));
		Assert.True(Scene.Near(-giro.transform.position.normalized, giro.transform.forward));
		Vector3 esperado = new Vector3(3 + 5 * Mathf.Cos(t * 0.5f), 2, 4 + 5 * Mathf.Sin(t * 0.5f));
		Assert.True(Scene.Near(esperado, giro2.transform.position));
		Assert.True(Scene.Near((new Vector3(3, 2.25f, 4) - esperado).normalized, giro2.transform.forward));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTurningCamerasRestartTheirClockAfterAnHourWithoutAJumpAndOnReset()
	{
		var isla = Scene.New();
		var giro = Scene.Add<GiroCamara>("Giro");
		var objetivo = new GameObject("Objetivo");
		var giro2 = Scene.Add<GiroCamara2>("Giro2", g => g.target = objetivo);
		// An hour of 1 s frames. The next 1.5 s frame should add 1.5/10 = 0.15 rad to the first
		// camera and 1.5 × 0.25 = 0.375 rad to the second, with no jump.
		Engine.Run(3600f, 1f);
		float a = Mathf.Atan2(giro.transform.position.z, giro.transform.position.x), a2 = Mathf.Atan2(giro2.transform.position.z, giro2.transform.position.x);
		Engine.Frame(1.5f); // past the hour whole laps come off the clock, so neither camera jumps
		Assert.True(Scene.Near(new Vector3(50 * Mathf.Cos(a + 0.15f), 17.5f, 50 * Mathf.Sin(a + 0.15f)), giro.transform.position));
		Assert.True(Scene.Near(new Vector3(5 * Mathf.Cos(a2 + 0.375f), 0, 5 * Mathf.Sin(a2 + 0.375f)), giro2.transform.position));
		Engine.Run(20f, 1f);
		// Reset and a zero-length frame put both cameras back at angle 0.
		isla.ResetLevel();
		Engine.Frame(0f);
		Assert.True(Scene.Near(new Vector3(50, 17.5f, 0), giro.transform.position));
		Assert.True(Scene.Near(new Vector3(5, 0, 0), giro2.transform.position));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CloudsDriftAlongZWrapAndFaceTheCamera()
	{
		Scene.New();
		GameObject.Find("/Camera").transform.position = new Vector3(0, 0, -10);
		var nube = Scene.Add<Nubes>("Nube", n => n.transform.position = new Vector3(0, 30, 0));
		Engine.Run(2f, 0.02f);
		// The cloud drifts 1.25 a second along z, so 2 s gives 2.5. It faces the camera: (0,0,-10)
		// − (0,30,2.5) = (0,-30,-12.5).
		Assert.True(Scene.Near(new Vector3(0, 30, 2.5f), nube.transform.position));
		Assert.True(Scene.Near(new Vector3(0, -30, -12.5f).normalized, nube.transform.forward));
		nube.transform.position = new Vector3(0, 30, 199.99f);
		Engine.Frame(0.02f);
		// One frame past z = 200 wraps the cloud to exactly -200.
		Assert.Equal(-200f, nube.transform.position.z);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CloudsWithoutACameraStillDrift()
	{
		// Clear with no Scene.New leaves no camera. The cloud must still drift 1.25 in 1 s without
		// logging errors.
		Engine.Clear();
		var nube = Scene.Add<Nubes>("Nube");
		Engine.Run(1f, 0.02f);
		Assert.True(Scene.Near(new Vector3(0, 0, 1.25f), nube.transform.position));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ObjectSpinClearsItsRotationThenTurns()
	{
		Scene.New();
		// The starting rotation (10,20,30) is wiped, and 90° a second about y for 1 s gives
		// (0,90,0).
		var spin = Scene.Add<ObjectSpin>("Molinillo", s => { s.transform.localRotation = Quaternion.Euler(10, 20, 30); s.DegreesY = 90; });
		Engine.Run(1f, 0.02f);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), spin.transform.localRotation) < 0.1f);
		Assert.Empty(Engine.Errors);
	}
}
