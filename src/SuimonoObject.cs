/// <summary>
/// Drives one water surface object. Start finds its child objects and the scene's module, gives
/// both renderers their own material copies, loads the chosen record from presetDataArray into
/// fields and material colors, and derives scaled values from those fields. It then starts the
/// myUpdate coroutine, which keeps writing scrolling texture offsets, tiling and animated floats
/// into the surface material. Presets are fixed-width text records: PresetGetData reads the file
/// into presetDataArray, PresetLoad and the two PresetGet helpers parse slots out of a record, and
/// PresetSave, PresetRename and PresetDelete rewrite the whole file. PresetDoTransition blends two
/// records one step per call, and CallCollisionFunction walks parallel per-collider arrays and asks
/// the module for splash sounds.
/// </summary>
[System.Serializable]
[UnityEngine.ExecuteInEditMode()]
public class SuimonoObject : UnityEngine.MonoBehaviour
{
	public int toggle = 0;
	/// <summary>
	/// Sampled from Time.time at the top of each myUpdate pass. Every offset, sine and _Phase in
	/// that pass uses it, and the third stage measures deltaT from it.
	/// </summary>
	public float startTime = 0f;
	/// <summary>
	/// Foam tiling computed in Start as the foamScale mapping times the object's x scale. myUpdate
	/// also derives uvMult3 from it.
	/// </summary>
	public float useFoamScale = 0f;
	/// <summary>
	/// Edge spread and blend as Start derives them. Every myUpdate pass resends these stored
	/// results rather than recomputing them.
	/// </summary>
	public float setEdgeSpread = 0f;
	public float setEdgeBlend = 0f;
	public bool useDarkUI = true;
	public UnityEngine.RenderTexture renderTex = null;
	/// <summary>
	/// Record index that PresetLoad reads. SetPreset and a finished transition change it, and
	/// PresetLoad copies it into presetUseIndex before searching the records.
	/// </summary>
	public int presetIndex = 0;
	private int presetUseIndex = 0;
	/// <summary>
	/// Trimmed preset names built by PresetGetData, one per record and in the same order as
	/// presetDataArray.
	/// </summary>
	public string[] presetOptions = null;
	public float refractShift = 1f;
	public float refractScale = 1f;
	public float blurSpread = 0.1f;
	/// <summary>
	/// Stays false until MarkAsStarted runs, a quarter second after Start.
	/// </summary>
	public bool hasStarted = false;
	/// <summary>
	/// Read back each pass from the x of _WaveTex's texture scale, then sent to the shader as a
	/// float.
	/// </summary>
	public float setShoreWaveScale = 1f;
	public float setFlowShoreScale = 1f;
	/// <summary>
	/// Copies of the _Surface2 texture offset, read back each pass and passed to the shader as
	/// plain floats.
	/// </summary>
	public float setflowOffX = 0f;
	public float setflowOffY = 0f;
	/// <summary>
	/// Shore wave height after Start's mapping, which divides by 20 and caps the result at 1.5.
	/// </summary>
	public float usewaveShoreHt = 0f;
	/// <summary>
	/// Becomes the x of _WaveTex's texture scale on every pass, with y forced to 0.
	/// </summary>
	public float waveBreakAmt = 1f;
	public float shallowFoamAmt = 1f;
	public float shoreOffX = 0f;
	public float shoreOffY = 0f;
	/// <summary>
	/// Source and target record indexes, duration in seconds, and blend progress from 0 to 1 for a
	/// preset transition.
	/// </summary>
	public int presetTransIndexFrm = 0;
	public int presetTransIndexTo = 0;
	public bool presetStartTransition = false;
	public float presetTransitionTime = 3f;
	public float presetTransitionCurrent = 0f;
	public string presetSaveName = "my custom preset";
	/// <summary>
	/// Cleared by PresetSave on entry.
	/// </summary>
	public bool presetToggleSave = false;
	/// <summary>
	/// One fixed-width preset record per line of the preset file, as PresetGetData splits it. Every
	/// load, replace, rename and delete works on this array.
	/// </summary>
	public string[] presetDataArray = null;
	/// <summary>
	/// The whole preset file text from the last PresetGetData call.
	/// </summary>
	public string presetDataString = null;
	/// <summary>
	/// Joined with presetFile under Application.dataPath to locate the preset file. Start
	/// overwrites both fields, so their inspector values do not reach the path.
	/// </summary>
	public string baseDir = "SUIMONO - WATER SYSTEM 2";
	public UnityEngine.GameObject suimonoModuleObject;
	public SuimonoModuleLib suimonoModuleLibrary;
	public UnityEngine.RenderTexture mirrorTexture;
	public float hFoamHeight = 5.5f;
	public float hFoamAmt = 1f;
	public float hFoamSpread = 2f;
	public UnityEngine.GameObject reflectionObject;
	public UnityEngine.GameObject shorelineObject;
	public Suimono_flowGenerator shorelineComponent;
	public float overallBright = 1f;
	public float overallTransparency = 1f;
	public bool enableUnderDebris = true;
	/// <summary>
	/// Numeric mirror of enableUnderDebris for the text format. PresetSave writes 1 or 0, and
	/// PresetLoad turns the flag on only for exactly 1.
	/// </summary>
	public float enableUnderDebrisWrite = 1f;
	public UnityEngine.Vector2 waterForce = new UnityEngine.Vector2(0,0);
	public UnityEngine.Vector2 flowForce = new UnityEngine.Vector2(0,0);
	public UnityEngine.Vector3 convertAngle;
	public string presetFile = "/RESOURCES/_PRESETS.txt";
	/// <summary>
	/// Saved by PresetSave into float slot 41. PresetLoad does not read that slot back, and
	/// PresetGetFloat exposes it as _TypeIndex.
	/// </summary>
	public int typeIndex = 0;
	public int typeUseIndex = 0;
	public UnityScript.Lang.Array typeOptions = new UnityScript.Lang.Array(new System.Object[] {
		"Infinite 3D Ocean",
		"3D Waves",
		"Flat Plane"});
	public bool enableCustomTextures = false;
	public bool showGeneral = false;
	public bool showWaves = false;
	public bool showSurface = false;
	public bool showFoam = false;
	public bool showUnderwater = false;
	public bool showEffects = false;
	public bool showPresets = false;
	public bool showTess = false;
	public bool autoTess = true;
	public bool enableUnderwaterFX = true;
	public bool enableUnderRefraction = true;
	public bool enableDynamicReflections = true;
	public float underRefractionAmount = 1f;
	public float underRefractionScale = 1f;
	public float underRefractionSpeed = 1f;
	public bool enableUnderBlur = true;
	public float underBlurAmount = 0.01f;
	public int blurSamples = 20;
	public bool enableUnderAutoFog = true;
	public UnityEngine.Color underwaterColor = new UnityEngine.Color(0.2f, 0.2f, 1.0f, 1.0f);
	public bool enableUnderEthereal = true;
	public float etherealShift = 0.1f;
	public float underwaterFogDist = 1f;
	public float underwaterFogSpread = 1f;
	public float waveHeight;
	public float detailHeight;
	public float waveShoreHeight;
	public float waveScale;
	public float detailScale;
	public float waveShoreScale;
	public float shoreInfluence;
	public float normalShore;
	/// <summary>
	/// Saved by PresetSave into float slot 0. PresetLoad does not read it back, and PresetGetFloat
	/// exposes it as _MasterScale.
	/// </summary>
	public float overallScale = 5f;
	/// <summary>
	/// Mapped onto 0..25 in Start and written to _DepthAmt.
	/// </summary>
	public float lightAbsorb = 0.125f;
	public float lightRefract = 1f;
	public float foamScale = 0.5f;
	public float foamAmt = 0.3f;
	public UnityEngine.Color foamColor = new UnityEngine.Color(0.9f, 0.9f, 0.9f, 0.9f);
	public UnityEngine.Color useFoamColor = new UnityEngine.Color(0.9f, 0.9f, 0.9f, 0.9f);
	public float edgeSpread = 0.3f;
	public float edgeBlend = 0.3f;
	public UnityEngine.Color edgeColor = new UnityEngine.Color(0.9f, 0.9f, 0.9f, 0.9f);
	public UnityEngine.Color useEdgeColor = new UnityEngine.Color(0.9f, 0.9f, 0.9f, 0.9f);
	public float reflectDist = 0.2f;
	public float reflectDistUnderAmt = 0.2f;
	public float reflectSpread = 0.05f;
	public UnityEngine.Color colorDynReflect = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.4f);
	public float reflectionOffset = 0.35f;
	public UnityEngine.GameObject reflectPlaneObject;
	public UnityEngine.Color colorSurfHigh = new UnityEngine.Color(0.25f, 0.5f, 1.0f, 0.75f);
	public UnityEngine.Color colorSurfLow = new UnityEngine.Color(0f, 0f, 0f, 0f);
	public float colorHeight = 6f;
	public float colorHeightSpread = 2.5f;
	public float surfaceSmooth = 1f;
	public UnityEngine.Color depthColor;
	public UnityEngine.Color depthColorR;
	public UnityEngine.Color depthColorG;
	public UnityEngine.Color depthColorB;
	public UnityEngine.Color specColorH;
	public UnityEngine.Color specColorL;
	public float specScatterWidth;
	public float specScatterAmt;
	public float waveTessAmt = 8;
	public float waveTessMin;
	public float waveTessSpread = 0.2f;
	/// <summary>
	/// Multiplier on the height mappings in Start, which resets it to 1 before using it.
	/// </summary>
	public float waveFac = 1f;
	public bool inheritColor = true;
	public UnityEngine.Vector2 wave_speed = new UnityEngine.Vector2(0.0015f, 0.0015f);
	public UnityEngine.Vector2 shore_speed = new UnityEngine.Vector2(0.0015f, 0.0015f);
	public UnityEngine.Vector2 foam_speed = new UnityEngine.Vector2(-0.02f, -0.02f);
	public UnityEngine.Color tideColor;
	/// <summary>
	/// Filled from presets, then overwritten every myUpdate pass by a sine between 0.1 and 0.5.
	/// </summary>
	public float tideAmount;
	public float tideSpread;
	private UnityEngine.Color useDepthColor;
	public bool splashIsOn = true;
	/// <summary>
	/// Default timer threshold in CallCollisionFunction. An fx_splashEffects component on the
	/// collider replaces it.
	/// </summary>
	public float UpdateSpeed = 0.5f;
	/// <summary>
	/// Horizontal speed, tested per axis, at or above which a collider's splash rotation follows
	/// its velocity.
	/// </summary>
	public float rippleSensitivity;
	public float splashSensitivity = 0.2f;
	public bool isinwater;
	public bool isUnderwater;
	public float atDepth;
	private float setvolume = 0.65f;
	private float ringsTime;
	/// <summary>
	/// Per-collider timers, kept parallel to CurrentColliders. Start builds this array from
	/// objectRingsTimes.
	/// </summary>
	public float[] objectRingsTime;
	public UnityScript.Lang.Array objectRingsTimes = new UnityScript.Lang.Array();
	/// <summary>
	/// Builtin snapshots of CurrentCollider and CurrCollPos. CallCollisionFunction rebuilds both
	/// whenever it removes an entry, so indexes stay matched.
	/// </summary>
	public UnityEngine.Collider[] CurrentColliders;
	public UnityEngine.Vector3[] CurrCollPoss;
	/// <summary>
	/// Dynamic lists the builtin arrays are copied from. Removals happen here first, then the
	/// snapshots are rebuilt.
	/// </summary>
	public UnityScript.Lang.Array CurrCollPos = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array CurrentCollider = new UnityScript.Lang.Array();
	/// <summary>
	/// Set only when the module object exists. CallCollisionFunction calls it for surface height
	/// and sound, so that path needs the module.
	/// </summary>
	private SuimonoModule moduleSplashObject;
	/// <summary>
	/// Child whose renderer material receives nearly every material write in this class.
	/// </summary>
	private UnityEngine.GameObject thisSuimonoObject;
	/// <summary>
	/// Child whose renderer gets the scale shader in Start. Its renderer is switched off when
	/// myUpdate begins.
	/// </summary>
	private UnityEngine.GameObject suimonoScaleObject;
	/// <summary>
	/// Recomputed each pass from a sine, so the initial value is replaced on the first pass.
	/// </summary>
	private float shoreAmt = 0.85f;
	private float shoreAmtDk = 1f;
	private float shoreTideTimer;
	public float flowSpeed = 0.1f;
	/// <summary>
	/// Copy of flowSpeed taken in Start. It scales wave_speed and the surface scroll in myUpdate.
	/// </summary>
	public float setflowSpeed = 0.1f;
	public float setshoreflowSpeed = 0.1f;
	public float waveSpeed = 0.1f;
	public float foamSpeed = 0.1f;
	public float shoreSpeed = 0.1f;
	public UnityEngine.Vector2 flow_dir = new UnityEngine.Vector2(0.0015f, 0.0015f);
	/// <summary>
	/// Converted to flow_dir through the module in Start. Without the module it has no effect.
	/// </summary>
	public float flow_dir_degrees = 0f;
	public UnityEngine.Vector2 shore_dir = new UnityEngine.Vector2(0.0015f, 0.0015f);
	public float shore_dir_degrees = 0f;
	public UnityEngine.Vector2 wave_dir = new UnityEngine.Vector2(0.0015f, 0.0015f);
	public UnityEngine.Vector2 foam_dir = new UnityEngine.Vector2(-0.02f, -0.02f);
	public UnityEngine.Vector2 water_dir = new UnityEngine.Vector2(0,0);
	/// <summary>
	/// Multiplier on the foam and surface scrolls in myUpdate. m_animationSpeed plays the same role
	/// for _WaveTex.
	/// </summary>
	private float animationSpeed = 1f;
	/// <summary>
	/// Grow each pass by waveSpeed times the time elapsed since startTime.
	/// </summary>
	private float timex = 0f;
	private float timey = 0f;
	/// <summary>
	/// Filled from the module library in Start when shaders need setting. Only shaderSurfaceScale
	/// is applied to a material.
	/// </summary>
	private UnityEngine.Shader shaderSurface;
	private UnityEngine.Shader shaderSurfaceScale;
	private UnityEngine.Shader shaderUnderwater;
	private UnityEngine.Shader shaderUnderwaterFX;
	private float m_animationSpeed = 1f;
	private float systemSpeed = 1f;
	private float m_fFlowMapOffset0 = 0f;
	private float m_fFlowMapOffset1 = 0f;
	private float m_fFlowSpeed = 0.05f;
	private float m_fCycle = 1f;
	private float m_fWaveMapScale = 2f;
	private float saveScale = 10f;
	private float oceanTimer = 1f;
	private bool oceanHasStarted = false;
	private float currentWaterLevel;
	private float currentSurfaceLevel;
	/// <summary>
	/// Per-object material copies made in Start, so material writes do not touch the shared assets.
	/// </summary>
	private UnityEngine.Material tempMaterial;
	private UnityEngine.Material tempMaterialScale;
	private UnityEngine.Vector3 setPos = new UnityEngine.Vector3(0f, 0f, 0f);
	/// <summary>
	/// Extra offsets added to the scrolls in myUpdate. They start at zero and nothing in this class
	/// changes them.
	/// </summary>
	private UnityEngine.Vector2 setSpace = new UnityEngine.Vector2(0f, 0f);
	private UnityEngine.Vector2 setSpace2 = new UnityEngine.Vector2(0f, 0f);
	private UnityEngine.Vector2 setSpace3 = new UnityEngine.Vector2(0f, 0f);
	private UnityEngine.Vector2 setSpace4 = new UnityEngine.Vector2(0f, 0f);
	/// <summary>
	/// Derived in myUpdate's setup from the rounded detail, wave and foam scales divided by 10.
	/// </summary>
	private float uvMult = 1f;
	private float uvMult2 = 1f;
	private float uvMult3 = 1f;
	private float uvMult4 = 1f;
	/// <summary>
	/// Module version index the shaders were last set for. It starts at 50 and Start replaces it
	/// once the shaders are set.
	/// </summary>
	private int currVersionIndex = 50;
	private bool shaderIsSet = false;

	/// <summary>
	/// Finds the four named children; transform.Find returns null for a missing one, so .gameObject
	/// then throws. Start then copies the materials, loads a preset and derives values. The
	/// coroutine starts last because its loop reads values computed here, such as useFoamScale,
	/// setEdgeSpread and wave_speed.
	/// </summary>
	public virtual void  Start ()
	{
		// Reset on every Start, so the preset path always becomes Application.dataPath, then "/",
		// then this presetFile value.
		this.baseDir = string.Empty;
		this.presetFile = "/Resources/_PRESETS.txt";
		// If the search fails, suimonoModuleObject keeps whatever was assigned before, and the
		// null check below decides whether the module parts run.
		if ((UnityEngine.GameObject.Find("SUIMONO_Module") != null))
		{
			this.suimonoModuleObject = UnityEngine.GameObject.Find("SUIMONO_Module");
		}
		this.thisSuimonoObject = this.transform.Find("Suimono_Object").gameObject;
		this.suimonoScaleObject = this.transform.Find("Suimono_ObjectScale").gameObject;
		this.reflectionObject = this.transform.Find("Suimono_reflectionObject").gameObject;
		this.shorelineObject = this.transform.Find("Suimono_shorelineObject").gameObject;
		this.shorelineComponent = (Suimono_flowGenerator)this.shorelineObject.GetComponent(typeof(Suimono_flowGenerator));
		// A fresh 512x512 ARGB32 render texture with a 16-bit depth buffer is created on each
		// Start.
		this.renderTex = new UnityEngine.RenderTexture(512, 512, 16, UnityEngine.RenderTextureFormat.ARGB32);
		// objectRingsTime, CurrentColliders and CurrCollPoss are builtin copies of the dynamic
		// arrays. CallCollisionFunction indexes all three with the same i, so they must be rebuilt
		// together whenever the dynamic arrays change.
		this.objectRingsTime = (float[])this.objectRingsTimes.ToBuiltin(typeof(float));
		if ((this.suimonoModuleObject != null))
		{
			// Both components come from the module object. suimonoModuleLibrary supplies the
			// shaders below, and moduleSplashObject supplies angles, heights, sounds and settings.
			this.moduleSplashObject = (SuimonoModule)this.suimonoModuleObject.GetComponent(typeof(SuimonoModule));
			this.suimonoModuleLibrary = (SuimonoModuleLib)this.suimonoModuleObject.GetComponent(typeof(SuimonoModuleLib));
		}
		else
		{
			UnityEngine.Debug.Log("SUIMONO: Warning... SUIMONO_Module game object cannot be found!");
		}
		this.CurrentColliders = (UnityEngine.Collider[])this.CurrentCollider.ToBuiltin(typeof(UnityEngine.Collider));
		this.CurrCollPoss = (UnityEngine.Vector3[])this.CurrCollPos.ToBuiltin(typeof(UnityEngine.Vector3));
		this.saveScale = this.transform.localScale.x;
		// Each renderer gets a copy of its shared material, assigned back as sharedMaterial. Every
		// later SetFloat, SetColor and texture call then changes only this object's copy, not the
		// asset other objects share.
		this.tempMaterial = new UnityEngine.Material(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial);
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial = this.tempMaterial;
		this.tempMaterialScale = new UnityEngine.Material(this.suimonoScaleObject.GetComponent<UnityEngine.Renderer>().sharedMaterial);
		this.suimonoScaleObject.GetComponent<UnityEngine.Renderer>().sharedMaterial = this.tempMaterialScale;
		// PresetLoad must follow the material copies because it writes preset colors into
		// thisSuimonoObject's sharedMaterial. It must also precede the derivations below, which
		// read the fields it fills. Start never calls PresetGetData, so presetDataArray must
		// already hold records.
		this.PresetLoad();
		// MarkAsStarted is invoked by its name as a string, so hasStarted turns true a quarter
		// second later. Renaming the method breaks this call.
		this.Invoke("MarkAsStarted", 0.25f);
		// Clears any transition request left in the serialized state.
		this.presetStartTransition = false;
		// The shaders are reassigned whenever the module reports a different index than the one
		// stored. Only the scale object's material gets a shader here. Without the module the
		// shaders are left as they are.
		if (this.moduleSplashObject != null && this.moduleSplashObject.unityVersionIndex != this.currVersionIndex)
		{
			this.shaderIsSet = false;
		}

		if (!this.shaderIsSet && this.moduleSplashObject != null)
		{
			this.shaderSurface = this.suimonoModuleLibrary.shader1;
			this.shaderUnderwater = this.suimonoModuleLibrary.shader2;
			this.shaderUnderwaterFX = this.suimonoModuleLibrary.shader3;
			this.shaderSurfaceScale = this.suimonoModuleLibrary.shader4;
		}

		if (!this.shaderIsSet && this.moduleSplashObject != null)
		{
			this.suimonoScaleObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.shader = this.shaderSurfaceScale;
			currVersionIndex = this.moduleSplashObject.unityVersionIndex;
			this.shaderIsSet = true;
		}

		float isMacFloat = 0;
		// _isMac is set as a global shader float, so every shader reading it sees 0.
		UnityEngine.Shader.SetGlobalFloat("_isMac", isMacFloat);

		// Brightness and transparency from the preset reach the material only here. The loop does
		// not resend them.
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_OverallBright", this.floatRound(this.overallBright));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_OverallTrans", this.floatRound(this.overallTransparency));

		// A clamped Lerp maps lightAbsorb onto 0..25. For example, 0.125 gives 3.125, and any
		// value of 1 or more gives 25.
		float newDepthDiv = UnityEngine.Mathf.Lerp(0, 25f, this.lightAbsorb);
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_DepthAmt", this.floatRound(newDepthDiv));

		float unityRevMult = 0;
		if (this.moduleSplashObject != null && this.moduleSplashObject.useUVReversal)
		{
			unityRevMult = 1f;
		}
		// Global as well. It is 1 only when the module exists and its useUVReversal is set,
		// otherwise 0.
		UnityEngine.Shader.SetGlobalFloat("_UVReversal", unityRevMult);

		if (this.moduleSplashObject != null)
		{
			// With the module, flow_dir follows flow_dir_degrees and shore_dir is fixed to the
			// 270-degree direction. Without it, both keep their previous values.
			this.flow_dir = this.moduleSplashObject.SuimonoConvertAngleToDegrees(this.flow_dir_degrees);
			this.shore_dir = this.moduleSplashObject.SuimonoConvertAngleToDegrees(270f);
		}
		// Reset to 1, so the height mappings below and the _WaveTex scroll use unit factors.
		this.waveFac = 1f;
		this.m_animationSpeed = 1f;
		
		// foamScale 0..1 picks a tile count between 0.0001 and 10, which is then multiplied by the
		// object's x scale. For example, foamScale 0.5 on a scale of 10 gives about 50 repeats on
		// both foam textures.
		float useScale = UnityEngine.Mathf.Lerp(0.0001f, 10f, this.foamScale);
		this.useFoamScale = this.transform.localScale.x * useScale;
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureScale("_FoamTex", new UnityEngine.Vector2(this.useFoamScale, this.useFoamScale));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureScale("_FoamOverlay", new UnityEngine.Vector2(this.useFoamScale, this.useFoamScale));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_ShallowFoamAmt", this.shallowFoamAmt);

		this.setflowSpeed = this.flowSpeed;
		// wave_speed is the flow direction reversed and scaled. For example, flow_dir (1, 0) with
		// flowSpeed 0.1 gives (-0.1, 0), and myUpdate scrolls _WaveTex by it.
		this.wave_speed.x = -this.flow_dir.x * this.setflowSpeed;
		this.wave_speed.y = -this.flow_dir.y * this.setflowSpeed;

		// shoreSpeed 0..1 maps to 0..2, so 0.5 gives a shore flow speed of 1. This value also
		// scales the _Surface2 scroll in myUpdate.
		this.setshoreflowSpeed = UnityEngine.Mathf.Lerp(0, 2f, this.shoreSpeed);
		this.shore_speed.x = -this.shore_dir.x * this.setshoreflowSpeed;
		this.shore_speed.y = -this.shore_dir.y * this.setshoreflowSpeed;

		// Dividing by 10 and lerping back over 0.0001..10 passes a waveHeight between 0 and 10
		// through almost unchanged: 4 becomes 4.0 after floatRound. Larger values are clamped at
		// 10. Detail height below works the same way over 0..3.
		float useWaveHeight = UnityEngine.Mathf.Lerp(0.0001f, 10f, (this.waveHeight / 10f) * this.waveFac);
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_WaveHeight", this.floatRound(useWaveHeight));

		float useDetailHeight = UnityEngine.Mathf.Lerp(0.0001f, 3f, (this.detailHeight / 3f) * this.waveFac);
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_DetailHeight", this.floatRound(useDetailHeight));

		// Shore height is divided by 20 before lerping to at most 1.5. So 10 becomes 0.75, and
		// anything from 20 up becomes 1.5.
		this.usewaveShoreHt = UnityEngine.Mathf.Lerp(0.0001f, 1.5f, (this.waveShoreHeight * this.waveFac) / 20f);
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_WaveShoreHeight", this.floatRound(this.usewaveShoreHt));

		// The "use" colors are set here and, for foam and edge, by PresetLoad. PresetDoTransition
		// changes only foamColor and edgeColor, and myUpdate keeps sending these copies.
		this.useFoamColor = this.foamColor;
		this.useDepthColor = this.depthColor;
		this.useEdgeColor = this.edgeColor;
		// waveShoreScale 0..1 maps to a flow shore scale between 0.1 and 4.
		this.setFlowShoreScale = UnityEngine.Mathf.Lerp(0.1f, 4, this.waveShoreScale);
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_FlowShoreScale", this.floatRound(this.setFlowShoreScale));

		// Edge spread and blend are lerped up to the object's x scale and computed only here. For
		// example, scale 10 with edgeSpread 0.3 gives 0.02 + 9.98 * 0.3 = 3.014. Later edits to
		// edgeSpread or edgeBlend reach the material only after Start runs again.
		this.setEdgeSpread = UnityEngine.Mathf.Lerp(0.02f, 1f * this.transform.localScale.x, this.edgeSpread);
		this.setEdgeBlend = UnityEngine.Mathf.Lerp(0.02f, 1f * this.transform.localScale.x, this.edgeBlend);

		// Started last because the coroutine's setup reads the values derived above.
		this.StartCoroutine(this.myUpdate());
	}

	/// <summary>
	/// Setup fixes the tiling scales once from the current fields. An endless loop then spreads its
	/// material writes over three stages, yielding at the end of each frame. One pass therefore
	/// spans three rendered frames.
	/// </summary>
	public virtual System.Collections.IEnumerator  myUpdate ()
	{
		float useWavScale = (this.transform.localScale.x / (10f - this.waveScale));
		float useDetScale = (this.transform.localScale.x / (20f - this.detailScale));
		// useWavScale is waveScale times the x scale; useDetScale is ten times detailScale times
		// the x scale. With scale 10, waveScale 0.5 gives 5 and detailScale 0.2 gives 20.
		useWavScale = this.waveScale * this.transform.localScale.x;
		useDetScale = (this.detailScale * this.transform.localScale.x) * 10f;
		// _dScaleX and _dScaleY take _Surface1's scale as the material holds it before the loop
		// first resizes _Surface1. They are not refreshed afterwards.
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_dScaleX", this.floatRound(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureScale("_Surface1").x));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_dScaleY", this.floatRound(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureScale("_Surface1").y));
		float shoreWaveStretch = 4.5f;

		// Directions are clamped into -1..1 once, before the loop. foam_dir copies flow_dir at
		// this moment, so later changes to flow_dir alter the surface scrolls but not the foam
		// scroll.
		this.flow_dir.x = UnityEngine.Mathf.Clamp(this.flow_dir.x, -1f, 1f);
		this.flow_dir.y = UnityEngine.Mathf.Clamp(this.flow_dir.y, -1f, 1f);
		this.shore_dir.x = UnityEngine.Mathf.Clamp(this.shore_dir.x, -1f, 1f);
		this.shore_dir.y = UnityEngine.Mathf.Clamp(this.shore_dir.y, -1f, 1f);
		this.wave_dir.x = this.flow_dir.x;
		this.wave_dir.y = this.flow_dir.y;
		this.foam_dir.x = this.flow_dir.x;
		this.foam_dir.y = this.flow_dir.y;
		// The uvMult values are the rounded scales divided by 10, and uvMult4 is fixed at 0.1.
		this.uvMult = (this.floatRound(useDetScale) * 0.1f);
		this.uvMult2 = (this.floatRound(useWavScale) * 0.1f);
		this.uvMult3 = (this.useFoamScale * 0.1f);
		this.uvMult4 = 0.1f;

		// The scale object's renderer is switched off once, before the loop begins.
		this.suimonoScaleObject.GetComponent<UnityEngine.Renderer>().enabled = false;
		while (true)
		{
			// Sampled once per pass, so all three stages of a pass use the same time value.
			this.startTime = UnityEngine.Time.time;
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_WaveTex", new UnityEngine.Vector2(((this.wave_speed.x * this.startTime) * this.m_animationSpeed) % 1f, ((this.wave_speed.y * this.startTime) * this.m_animationSpeed) % 1f));
			// The _WaveTex offset is a pure function of time. For example, wave_speed (-0.1, 0) at
			// t = 20 gives (-2, 0).
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_WaveTex", new UnityEngine.Vector2((this.wave_speed.x * this.startTime) * this.m_animationSpeed, (this.wave_speed.y * this.startTime) * this.m_animationSpeed));
			
			// The _Surface2 and _FlowMap offsets read here were written in the previous pass's
			// third stage, so these floats trail the textures by part of a pass. On the first pass
			// they carry the material's starting offsets. The _WaveTex offset comes from just
			// above.
			this.setflowOffX = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_Surface2").x;
			this.setflowOffY = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_Surface2").y;
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("flowOffX", this.floatRound(this.setflowOffX));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("flowOffY", this.floatRound(this.setflowOffY));

			this.shoreOffX = this.floatRound(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_FlowMap").x);
			this.shoreOffY = this.floatRound(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_FlowMap").y);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("shoreOffX", this.shoreOffX);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("shoreOffY", this.shoreOffY);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("shoreWaveOffX", this.floatRound(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_WaveTex").x));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("shoreWaveOffY", this.floatRound(this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_WaveTex").y));
			yield return new UnityEngine.WaitForEndOfFrame();
			// Reads _WaveTex's x scale before this stage sets it to (waveBreakAmt, 0). From the
			// second pass on, it equals the rounded waveBreakAmt of the previous pass.
			this.setShoreWaveScale = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureScale("_WaveTex").x;
			// _Surface1 tiles at useWavScale, and _WaveLargeTex and _Surface2 at useDetScale.
			// These values stay fixed for the coroutine's lifetime.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureScale("_Surface1", new UnityEngine.Vector2(useWavScale, useWavScale));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("waveScale", this.floatRound(useWavScale));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureScale("_WaveLargeTex", new UnityEngine.Vector2(useDetScale, useDetScale));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureScale("_Surface2", new UnityEngine.Vector2(useDetScale, useDetScale));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("detailScale", this.floatRound(useDetScale));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("normalShore", this.floatRound(this.normalShore));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("shoreWaveScale", this.floatRound(this.setShoreWaveScale));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureScale("_WaveTex", new UnityEngine.Vector2(this.floatRound(this.waveBreakAmt), 0f));
			// _Phase receives the raw time, without floatRound.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_Phase", this.startTime);

			// shoreAmt swings between 1 - 2 * 4.5 = -8 and 1, centred on -3.5. Its period is 2π /
			// 0.75, about 8.4 seconds.
			this.shoreAmt = (1f - shoreWaveStretch) + (UnityEngine.Mathf.Sin(this.startTime * 0.75f) * shoreWaveStretch);
			// This replaces whatever PresetLoad or PresetDoTransition put in tideAmount with 0.3 ±
			// 0.2, so the range is 0.1 to 0.5 over about 14 seconds.
			this.tideAmount = 0.3f + UnityEngine.Mathf.Sin(this.startTime * 0.45f) * 0.2f;
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_ShoreAmt", this.floatRound(this.shoreAmt));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_TideAmount", this.floatRound(this.tideAmount));
			// These mirror the _Surface1 and _WaveLargeTex offsets, which the third stage wrote in
			// the previous pass.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_TimeX", this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_Surface1").x);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_TimeY", this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_Surface1").y);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_DTimeX", this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_WaveLargeTex").x);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_DTimeY", this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetTextureOffset("_WaveLargeTex").y);
			yield return new UnityEngine.WaitForEndOfFrame();

			// deltaT spans the frames since startTime was sampled, about two frames per pass.
			// timex and timey therefore grow by waveSpeed times real elapsed time.
			float deltaT = UnityEngine.Time.time - this.startTime;
			this.timex = this.timex + (deltaT * this.waveSpeed);
			this.timey = this.timey + (deltaT * this.waveSpeed);

			// Foam spread wobbles around foamAmt by ±0.05 * (1 + foamAmt). With foamAmt 0.3 it
			// swings from 0.235 to 0.365, which the clamped Lerp below maps to roughly 0.25..0.38.
			float foamSpread = this.foamAmt + (UnityEngine.Mathf.Sin(this.startTime * 1f) * (0.05f * (1f + this.foamAmt)));
			// The height-foam values are resent every pass, so a preset load or transition shows
			// on the next pass.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_FoamHeight", this.floatRound(this.hFoamHeight));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_HeightFoamAmount", this.floatRound(this.hFoamAmt));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_HeightFoamSpread", this.floatRound(this.hFoamSpread));

			float setFoamSpread = UnityEngine.Mathf.Lerp(0.02f, 1f, foamSpread);
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_FoamSpread", this.floatRound(setFoamSpread));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_FoamColor", this.useFoamColor);

			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_EdgeBlend", this.floatRound(this.setEdgeBlend));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetFloat("_EdgeSpread", this.floatRound(this.setEdgeSpread));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_EdgeColor", this.useEdgeColor);

			// Foam scrolls along foam_dir, and the overlay scrolls the opposite way at half speed.
			// Because every setSpace field stays zero, all these offsets are pure time terms.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_FoamTex", new UnityEngine.Vector2((((this.foam_dir.x * this.startTime) * this.animationSpeed) * this.foamSpeed) + this.setSpace3.x, (((this.foam_dir.y * this.startTime) * this.animationSpeed) * this.foamSpeed) + this.setSpace3.y));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_FoamOverlay", new UnityEngine.Vector2(((((-this.foam_dir.x * this.startTime) * this.animationSpeed) * this.foamSpeed) * 0.5f) + this.setSpace3.x, ((((-this.foam_dir.y * this.startTime) * this.animationSpeed) * this.foamSpeed) * 0.5f) + this.setSpace3.y));

			// _Surface1 scrolls at a fifth of the flow rate and _WaveLargeTex at the full rate.
			// For example, flow_dir (0.5, 0), setflowSpeed 0.1 and t = 10 give 0.1 and 0.5 on x.
			// _Surface2 moves against shore_dir, scaled by the shore flow speed and by five times
			// setflowSpeed.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_Surface1", new UnityEngine.Vector2((((this.flow_dir.x * this.startTime) * this.animationSpeed) * this.setflowSpeed) * 0.2f + this.setSpace2.x, (((this.flow_dir.y * this.startTime) * this.animationSpeed) * this.setflowSpeed) * 0.2f + this.setSpace2.y));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_Surface2", new UnityEngine.Vector2((((this.shore_dir.x * this.startTime) * -this.animationSpeed) * this.setshoreflowSpeed) * 0.5f * (this.setflowSpeed * 5f) + this.setSpace.x, (((this.shore_dir.y * this.startTime) * this.animationSpeed) * -this.setshoreflowSpeed) * (this.setflowSpeed * 5f) + this.setSpace.y));
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_WaveLargeTex", new UnityEngine.Vector2((((this.flow_dir.x * this.startTime) * this.animationSpeed) * this.setflowSpeed) + this.setSpace.x, (((this.flow_dir.y * this.startTime) * this.animationSpeed) * this.setflowSpeed) + this.setSpace.y));
			// The _FlowMap offset is setSpace4 alone, so it stays fixed instead of scrolling with
			// time.
			this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetTextureOffset("_FlowMap", new UnityEngine.Vector2(this.setSpace4.x, this.setSpace4.y));

			yield return new UnityEngine.WaitForEndOfFrame();
		}
	}

	public virtual void  MarkAsStarted ()
	{
		this.hasStarted = true;
	}

	/// <summary>
	/// For each tracked collider, this drops destroyed ones, derives a splash direction and picks a
	/// timer threshold. Once the collider's timer has passed the threshold, it resets the timer and
	/// requests a splash sound at the surface point. objectRingsTime and CurrCollPoss must be at
	/// least as long as CurrentColliders, since all three are indexed by i.
	/// </summary>
	public virtual void  CallCollisionFunction ()
	{
		for (int i = 0; i < this.CurrentColliders.Length; i++)
		{
			// UpdateSpeed is the default threshold. An fx_splashEffects component replaces it with
			// the static setSplashRingsTimer, read from the type rather than from that component.
			float ringsTime = this.UpdateSpeed;
			// A destroyed collider is dropped from both lists and its timer from objectRingsTime,
			// and the builtin arrays are rebuilt so the collider, position and timer arrays stay
			// matched. The collider that moves into slot i is then looked at in this same pass.
			if (this.CurrentColliders[i] == null)
			{
				this.CurrentCollider.RemoveAt(i);
				this.CurrCollPos.RemoveAt(i);
				this.CurrentColliders = (UnityEngine.Collider[])this.CurrentCollider.ToBuiltin(typeof(UnityEngine.Collider));
				this.CurrCollPoss = (UnityEngine.Vector3[])this.CurrCollPos.ToBuiltin(typeof(UnityEngine.Vector3));
				System.Collections.Generic.List<float> ringsTimes = new System.Collections.Generic.List<float>(this.objectRingsTime);
				ringsTimes.RemoveAt(i);
				this.objectRingsTime = ringsTimes.ToArray();
				i--;
			}
			else
			{
				bool useEffect = false;
				float rippleSize = 0.2f;
				float splashRotation = UnityEngine.Random.Range(0f, 359f);
				// Without a Rigidbody the velocity stays (1, 1, 1), so any rippleSensitivity up to
				// 1 still takes the direction branch below.
				UnityEngine.Vector3 currVelocity = new UnityEngine.Vector3(1f, 1f, 1f);
				if (this.CurrentColliders[i].gameObject.GetComponent<UnityEngine.Rigidbody>())
				{
					currVelocity = this.CurrentColliders[i].gameObject.GetComponent<UnityEngine.Rigidbody>().velocity;
				}
				// Only horizontal speed counts: the y component is ignored in this test.
				if (((UnityEngine.Mathf.Abs(currVelocity.x) >= this.rippleSensitivity) || (UnityEngine.Mathf.Abs(currVelocity.z) >= this.rippleSensitivity)))
				{
					UnityEngine.GameObject tempPointer = null;
					UnityEngine.GameObject tempDetector = null;
					// Two temporary objects turn velocity into a yaw. The detector sits on the
					// collider and looks at a point ten velocity-lengths ahead, and its y angle
					// plus 40 becomes splashRotation. Velocity (1, 0, 0) gives 90 + 40 = 130
					// degrees; the default (1, 1, 1) gives 45 + 40 = 85. Both objects are passed
					// to Destroy right after.
					tempPointer = new UnityEngine.GameObject("tempPointer");
					tempDetector = new UnityEngine.GameObject("tempDetector");
					tempPointer.transform.position = this.CurrentColliders[i].transform.position + (currVelocity * 10f);
					tempDetector.transform.position = this.CurrentColliders[i].transform.position;
					tempDetector.transform.LookAt(tempPointer.transform.position);
					splashRotation = tempDetector.transform.eulerAngles.y + 40f;
					UnityEngine.Object.Destroy(tempPointer);
					UnityEngine.Object.Destroy(tempDetector);
				}
				// A splash component sets rippleSize and replaces the rotation unless its own
				// rotation is 0. Either the component or the module can switch useEffect on.
				fx_splashEffects currRippleObj = (fx_splashEffects)this.CurrentColliders[i].gameObject.GetComponent(typeof(fx_splashEffects));
				if ((currRippleObj != null))
				{
					ringsTime = fx_splashEffects.setSplashRingsTimer;
					rippleSize = currRippleObj.splashRingsSize;
					if (currRippleObj.splashRingsRotation != 0)
					{
						splashRotation = currRippleObj.splashRingsRotation;
					}
					if (currRippleObj.alwaysEmitRipples || this.moduleSplashObject.alwaysEmitRipples)
					{
						useEffect = true;
					}
				}
				// The negated test fires when the timer exceeds ringsTime. A timer exactly equal
				// to ringsTime does not fire.
				if (!(this.objectRingsTime[i] <= ringsTime))
				{
					// After this reset, the next sound for this collider waits until its timer
					// passes ringsTime again.
					this.objectRingsTime[i] = 0;
					UnityEngine.Collider currObj = this.CurrentColliders[i];
					UnityEngine.Vector3 finalPos = currObj.transform.position;
					// The sound point keeps the collider's x and z, with y replaced by the
					// module's surfaceLevel height there.
					finalPos.y = this.moduleSplashObject.SuimonoGetHeight(finalPos, "surfaceLevel");
					float createVol = 0.12f;
					if ((createVol > 0))
					{
						// Positions are compared as four-decimal strings, so the sound plays only
						// when the stored position and the surface point differ after rounding.
						// CurrCollPoss is not updated here.
						if (this.CurrCollPoss[i].ToString("F4") != finalPos.ToString("F4"))
						{
							// createVol is fixed at 0.12, so this always gives 0.24, and the tests
							// below reduce to rippleSize * 2.4. The default rippleSize 0.2 gives
							// 0.48, past 0.45 but not 0.5, so volMod is 0.7. A rippleSize of 0.25
							// gives 0.6 and volMod 1.0; 0.15 gives 0.36 and keeps 0.35.
							createVol = UnityEngine.Mathf.Clamp(createVol, 0.1f, 0.3f) * 2;
							float volMod = 0.35f;
							if ((((rippleSize * createVol) * 10f) >= 0.45f))
							{
								volMod = 0.7f;
							}
							if ((((rippleSize * createVol) * 10f) >= 0.5f))
							{
								volMod = 1.0f;
							}
							// The volume travels in the z component of the vector passed to
							// AddSound.
							this.moduleSplashObject.AddSound("splash", finalPos, new UnityEngine.Vector3(0, 0, volMod));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns the reflection object back on at quit whenever it still exists, whatever state play
	/// left it in.
	/// </summary>
	public virtual void  OnApplicationQuit ()
	{
		if ((this.reflectionObject != null))
		{
			this.reflectionObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only records the index; nothing reloads until PresetLoad runs, which Start calls. The bound
	/// needs presetDataArray loaded. A negative index passes the check, and PresetLoad then falls
	/// through to the last record.
	/// </summary>
	public virtual void  SetPreset (int useIndex)
	{
		if (useIndex < this.presetDataArray.Length)
		{
			this.presetIndex = useIndex;
		}
	}

	/// <summary>
	/// Stores the two record indexes and the duration in seconds, then raises
	/// presetStartTransition. PresetDoTransition blends call by call and clears the flag on
	/// reaching the target. Out-of-range indexes leave every field unchanged.
	/// </summary>
	public virtual void  SetPresetTransition (int frmIndex, int toIndex, float setDuration)
	{
		if (((frmIndex < this.presetDataArray.Length) && (toIndex < this.presetDataArray.Length)))
		{
			this.presetTransIndexFrm = frmIndex;
			this.presetTransIndexTo = toIndex;
			this.presetTransitionTime = setDuration;
			this.presetStartTransition = true;
		}
	}

	/// <summary>
	/// Runs a single transition step at once. setLerp becomes presetTransitionTime, so the step
	/// adds Time.deltaTime / setLerp to the progress rather than setting the blend factor to
	/// setLerp. For example, deltaTime 0.02 with setLerp 0.5 advances the blend by 0.04.
	/// </summary>
	public virtual void  SetLerpTransition (int frmIndex, int toIndex, float setLerp)
	{
		if (((frmIndex < this.presetDataArray.Length) && (toIndex < this.presetDataArray.Length)))
		{
			this.presetTransIndexFrm = frmIndex;
			this.presetTransIndexTo = toIndex;
			this.presetTransitionTime = setLerp;
			this.PresetDoTransition();
		}
	}

	/// <summary>
	/// Parses one record into fields and pushes its colors straight into the surface material. The
	/// floats are only stored, and Start and myUpdate carry them to the material. A non-numeric
	/// slot makes float.Parse throw, and a record too short for a slot makes Substring throw.
	/// </summary>
	public virtual void  PresetLoad ()
	{
		this.presetUseIndex = this.presetIndex;
		string useDataString = null;
		int i = 0;
		// The search stops at presetIndex. With an index past the end it finishes on the last
		// record, and with an empty array useDataString stays null.
		for (i = 0; i < this.presetDataArray.Length; i++)
		{
			useDataString = this.presetDataArray[i];
			if (i == this.presetUseIndex)
			{
				break;
			}
		}
		// In the layout PresetSave writes, a 20-character name and a space fill the first 21
		// characters. Then come 13 colors of 21 characters each in the form (r.rr,g.gg,b.bb,a.aa),
		// so color k starts at 21 * k, with channels at offsets 1, 6, 11 and 16. Floats follow
		// from 21 * 14 = 294 in 8-character (00.000) slots, and slot j's six digits start at 294 +
		// 8 * j + 1.
		int wLen = 21;
		// The foam and edge colors are read into foamColor and edgeColor and copied into
		// useFoamColor and useEdgeColor, which the material and myUpdate's loop receive.
		this.depthColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 1) + 1, 4)), float.Parse(useDataString.Substring((wLen * 1) + 6, 4)), float.Parse(useDataString.Substring((wLen * 1) + 11, 4)), float.Parse(useDataString.Substring((wLen * 1) + 16, 4)));
		// For example, this color is color 1, so its red channel is read at 21 + 1 = 22, four
		// characters long.
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_DepthColor", this.depthColor);
		this.colorSurfHigh = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 2) + 1, 4)), float.Parse(useDataString.Substring((wLen * 2) + 6, 4)), float.Parse(useDataString.Substring((wLen * 2) + 11, 4)), float.Parse(useDataString.Substring((wLen * 2) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_HighColor", this.colorSurfHigh);
		this.colorSurfLow = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 3) + 1, 4)), float.Parse(useDataString.Substring((wLen * 3) + 6, 4)), float.Parse(useDataString.Substring((wLen * 3) + 11, 4)), float.Parse(useDataString.Substring((wLen * 3) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_LowColor", this.colorSurfLow);
		this.depthColorR = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 4) + 1, 4)), float.Parse(useDataString.Substring((wLen * 4) + 6, 4)), float.Parse(useDataString.Substring((wLen * 4) + 11, 4)), float.Parse(useDataString.Substring((wLen * 4) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_DepthColorR", this.depthColorR);
		this.depthColorG = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 5) + 1, 4)), float.Parse(useDataString.Substring((wLen * 5) + 6, 4)), float.Parse(useDataString.Substring((wLen * 5) + 11, 4)), float.Parse(useDataString.Substring((wLen * 5) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_DepthColorG", this.depthColorG);
		this.depthColorB = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 6) + 1, 4)), float.Parse(useDataString.Substring((wLen * 6) + 6, 4)), float.Parse(useDataString.Substring((wLen * 6) + 11, 4)), float.Parse(useDataString.Substring((wLen * 6) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_DepthColorB", this.depthColorB);
		this.specColorH = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 7) + 1, 4)), float.Parse(useDataString.Substring((wLen * 7) + 6, 4)), float.Parse(useDataString.Substring((wLen * 7) + 11, 4)), float.Parse(useDataString.Substring((wLen * 7) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_SpecColorH", this.specColorH);
		this.specColorL = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 8) + 1, 4)), float.Parse(useDataString.Substring((wLen * 8) + 6, 4)), float.Parse(useDataString.Substring((wLen * 8) + 11, 4)), float.Parse(useDataString.Substring((wLen * 8) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_SpecColorL", this.specColorL);
		this.colorDynReflect = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 9) + 1, 4)), float.Parse(useDataString.Substring((wLen * 9) + 6, 4)), float.Parse(useDataString.Substring((wLen * 9) + 11, 4)), float.Parse(useDataString.Substring((wLen * 9) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_DynReflColor", this.colorDynReflect);
		this.foamColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 10) + 1, 4)), float.Parse(useDataString.Substring((wLen * 10) + 6, 4)), float.Parse(useDataString.Substring((wLen * 10) + 11, 4)), float.Parse(useDataString.Substring((wLen * 10) + 16, 4)));
		this.useFoamColor = this.foamColor;
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_FoamColor", this.useFoamColor);
		this.edgeColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 11) + 1, 4)), float.Parse(useDataString.Substring((wLen * 11) + 6, 4)), float.Parse(useDataString.Substring((wLen * 11) + 11, 4)), float.Parse(useDataString.Substring((wLen * 11) + 16, 4)));
		this.useEdgeColor = this.edgeColor;
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_EdgeColor", this.useEdgeColor);
		this.underwaterColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 12) + 1, 4)), float.Parse(useDataString.Substring((wLen * 12) + 6, 4)), float.Parse(useDataString.Substring((wLen * 12) + 11, 4)), float.Parse(useDataString.Substring((wLen * 12) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_UnderColor", this.underwaterColor);
		this.tideColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 13) + 1, 4)), float.Parse(useDataString.Substring((wLen * 13) + 6, 4)), float.Parse(useDataString.Substring((wLen * 13) + 11, 4)), float.Parse(useDataString.Substring((wLen * 13) + 16, 4)));
		this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.SetColor("_TideColor", this.tideColor);
		// Float slots 0 and 4 are not read here. lightAbsorb is slot 1, whose digits start at 294
		// + 8 + 1 = 303.
		this.lightAbsorb = float.Parse(useDataString.Substring((wLen * 14) + 8 + 1, 6));
		this.lightRefract = float.Parse(useDataString.Substring((wLen * 14) + 16 + 1, 6));
		this.refractShift = float.Parse(useDataString.Substring((wLen * 14) + 24 + 1, 6));
		this.blurSpread = float.Parse(useDataString.Substring((wLen * 14) + 40 + 1, 6));
		this.surfaceSmooth = float.Parse(useDataString.Substring((wLen * 14) + 48 + 1, 6));
		this.reflectDist = float.Parse(useDataString.Substring((wLen * 14) + 56 + 1, 6));
		this.reflectSpread = float.Parse(useDataString.Substring((wLen * 14) + 64 + 1, 6));
		this.reflectionOffset = float.Parse(useDataString.Substring((wLen * 14) + 72 + 1, 6));
		this.edgeBlend = float.Parse(useDataString.Substring((wLen * 14) + 80 + 1, 6));
		this.normalShore = float.Parse(useDataString.Substring((wLen * 14) + 88 + 1, 6));
		this.specScatterAmt = float.Parse(useDataString.Substring((wLen * 14) + 96 + 1, 6));
		this.specScatterWidth = float.Parse(useDataString.Substring((wLen * 14) + 104 + 1, 6));
		this.hFoamHeight = float.Parse(useDataString.Substring((wLen * 14) + 112 + 1, 6));
		this.hFoamAmt = float.Parse(useDataString.Substring((wLen * 14) + 120 + 1, 6));
		this.hFoamSpread = float.Parse(useDataString.Substring((wLen * 14) + 128 + 1, 6));
		this.foamAmt = float.Parse(useDataString.Substring((wLen * 14) + 136 + 1, 6));
		this.foamScale = float.Parse(useDataString.Substring((wLen * 14) + 144 + 1, 6));
		this.edgeSpread = float.Parse(useDataString.Substring((wLen * 14) + 152 + 1, 6));
		this.detailHeight = float.Parse(useDataString.Substring((wLen * 14) + 160 + 1, 6));
		this.detailScale = float.Parse(useDataString.Substring((wLen * 14) + 168 + 1, 6));
		// These two become the defaults CallCollisionFunction tests against.
		this.UpdateSpeed = float.Parse(useDataString.Substring((wLen * 14) + 176 + 1, 6));
		this.rippleSensitivity = float.Parse(useDataString.Substring((wLen * 14) + 184 + 1, 6));
		this.splashSensitivity = float.Parse(useDataString.Substring((wLen * 14) + 192 + 1, 6));
		this.reflectDistUnderAmt = float.Parse(useDataString.Substring((wLen * 14) + 200 + 1, 6));
		this.underRefractionAmount = float.Parse(useDataString.Substring((wLen * 14) + 208 + 1, 6));
		this.underBlurAmount = float.Parse(useDataString.Substring((wLen * 14) + 216 + 1, 6));
		this.etherealShift = float.Parse(useDataString.Substring((wLen * 14) + 224 + 1, 6));
		this.underwaterFogDist = float.Parse(useDataString.Substring((wLen * 14) + 232 + 1, 6));
		this.underwaterFogSpread = float.Parse(useDataString.Substring((wLen * 14) + 240 + 1, 6));
		this.waveHeight = float.Parse(useDataString.Substring((wLen * 14) + 248 + 1, 6));
		this.waveShoreHeight = float.Parse(useDataString.Substring((wLen * 14) + 256 + 1, 6));
		this.waveScale = float.Parse(useDataString.Substring((wLen * 14) + 264 + 1, 6));
		this.waveShoreScale = float.Parse(useDataString.Substring((wLen * 14) + 272 + 1, 6));
		this.shoreSpeed = float.Parse(useDataString.Substring((wLen * 14) + 280 + 1, 6));
		// Stored as a number; only exactly 1 turns the flag on, and any other value leaves it off.
		this.enableUnderDebrisWrite = float.Parse(useDataString.Substring((wLen * 14) + 288 + 1, 6));
		this.enableUnderDebris = false;
		if ((this.enableUnderDebrisWrite == 1))
		{
			this.enableUnderDebris = true;
		}
		this.tideAmount = float.Parse(useDataString.Substring((wLen * 14) + 296 + 1, 6));
		this.tideSpread = float.Parse(useDataString.Substring((wLen * 14) + 304 + 1, 6));
		this.underRefractionScale = float.Parse(useDataString.Substring((wLen * 14) + 312 + 1, 6));
		this.underRefractionSpeed = float.Parse(useDataString.Substring((wLen * 14) + 320 + 1, 6));
		// The offset jumps from 320 to 336 because slot 41, the type index at 328, is not read
		// here.
		this.waveBreakAmt = float.Parse(useDataString.Substring((wLen * 14) + 336 + 1, 6));
		this.shallowFoamAmt = float.Parse(useDataString.Substring((wLen * 14) + 344 + 1, 6));
		this.overallBright = float.Parse(useDataString.Substring((wLen * 14) + 352 + 1, 6));
		this.overallTransparency = float.Parse(useDataString.Substring((wLen * 14) + 360 + 1, 6));
	}

	/// <summary>
	/// Parses one color from record presetCheck with the same layout and record search as
	/// PresetLoad, so an out-of-range index reads the last record. An unknown key returns opaque
	/// black (0, 0, 0, 1). The underwater color is keyed "_UnderwaterColor", not the material's
	/// "_UnderColor".
	/// </summary>
	public virtual UnityEngine.Color PresetGetColor (int presetCheck, string presetKey)
	{
		string useDataString = null;
		int i = 0;
		for (i = 0; i < this.presetDataArray.Length; i++)
		{
			useDataString = this.presetDataArray[i];
			if (i == presetCheck)
			{
				break;
			}
		}
		UnityEngine.Color idsColor = new UnityEngine.Color(0, 0, 0, 1);
		int wLen = 21;
		if ((presetKey == "_DepthColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring(wLen + 1, 4)), float.Parse(useDataString.Substring(wLen + 6, 4)), float.Parse(useDataString.Substring(wLen + 11, 4)), float.Parse(useDataString.Substring(wLen + 16, 4)));
		}
		if ((presetKey == "_HighColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 2) + 1, 4)), float.Parse(useDataString.Substring((wLen * 2) + 6, 4)), float.Parse(useDataString.Substring((wLen * 2) + 11, 4)), float.Parse(useDataString.Substring((wLen * 2) + 16, 4)));
		}
		if ((presetKey == "_LowColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 3) + 1, 4)), float.Parse(useDataString.Substring((wLen * 3) + 6, 4)), float.Parse(useDataString.Substring((wLen * 3) + 11, 4)), float.Parse(useDataString.Substring((wLen * 3) + 16, 4)));
		}
		if ((presetKey == "_DepthColorR"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 4) + 1, 4)), float.Parse(useDataString.Substring((wLen * 4) + 6, 4)), float.Parse(useDataString.Substring((wLen * 4) + 11, 4)), float.Parse(useDataString.Substring((wLen * 4) + 16, 4)));
		}
		if ((presetKey == "_DepthColorG"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 5) + 1, 4)), float.Parse(useDataString.Substring((wLen * 5) + 6, 4)), float.Parse(useDataString.Substring((wLen * 5) + 11, 4)), float.Parse(useDataString.Substring((wLen * 5) + 16, 4)));
		}
		if ((presetKey == "_DepthColorB"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 6) + 1, 4)), float.Parse(useDataString.Substring((wLen * 6) + 6, 4)), float.Parse(useDataString.Substring((wLen * 6) + 11, 4)), float.Parse(useDataString.Substring((wLen * 6) + 16, 4)));
		}
		if ((presetKey == "_SpecColorH"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 7) + 1, 4)), float.Parse(useDataString.Substring((wLen * 7) + 6, 4)), float.Parse(useDataString.Substring((wLen * 7) + 11, 4)), float.Parse(useDataString.Substring((wLen * 7) + 16, 4)));
		}
		if ((presetKey == "_SpecColorL"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 8) + 1, 4)), float.Parse(useDataString.Substring((wLen * 8) + 6, 4)), float.Parse(useDataString.Substring((wLen * 8) + 11, 4)), float.Parse(useDataString.Substring((wLen * 8) + 16, 4)));
		}
		if ((presetKey == "_DynReflColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 9) + 1, 4)), float.Parse(useDataString.Substring((wLen * 9) + 6, 4)), float.Parse(useDataString.Substring((wLen * 9) + 11, 4)), float.Parse(useDataString.Substring((wLen * 9) + 16, 4)));
		}
		if ((presetKey == "_FoamColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 10) + 1, 4)), float.Parse(useDataString.Substring((wLen * 10) + 6, 4)), float.Parse(useDataString.Substring((wLen * 10) + 11, 4)), float.Parse(useDataString.Substring((wLen * 10) + 16, 4)));
		}
		if ((presetKey == "_EdgeColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 11) + 1, 4)), float.Parse(useDataString.Substring((wLen * 11) + 6, 4)), float.Parse(useDataString.Substring((wLen * 11) + 11, 4)), float.Parse(useDataString.Substring((wLen * 11) + 16, 4)));
		}
		if ((presetKey == "_UnderwaterColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 12) + 1, 4)), float.Parse(useDataString.Substring((wLen * 12) + 6, 4)), float.Parse(useDataString.Substring((wLen * 12) + 11, 4)), float.Parse(useDataString.Substring((wLen * 12) + 16, 4)));
		}
		if ((presetKey == "_TideColor"))
		{
			idsColor = new UnityEngine.Color(float.Parse(useDataString.Substring((wLen * 13) + 1, 4)), float.Parse(useDataString.Substring((wLen * 13) + 6, 4)), float.Parse(useDataString.Substring((wLen * 13) + 11, 4)), float.Parse(useDataString.Substring((wLen * 13) + 16, 4)));
		}
		return idsColor;
	}

	/// <summary>
	/// Returns one float slot from record presetCheck, or 0 for an unknown key. It also exposes
	/// slot 0 as "_MasterScale" and slot 41 as "_TypeIndex", which PresetLoad does not read.
	/// </summary>
	public virtual float PresetGetFloat (int presetCheck, string presetKey)
	{
		string useDataString = null;
		int i = 0;
		for (i = 0; i < this.presetDataArray.Length; i++)
		{
			useDataString = this.presetDataArray[i];
			if (i == presetCheck)
			{
				break;
			}
		}
		float setFloatData = 0;
		int wLen = 21;
		if ((presetKey == "_MasterScale"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 1, 6));
		}
		if ((presetKey == "_LightAbsorb"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 8 + 1, 6));
		}
		if ((presetKey == "_LightRefract"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 16 + 1, 6));
		}
		if ((presetKey == "_RefractShift"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 24 + 1, 6));
		}
		if ((presetKey == "_BlurSpread"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 40 + 1, 6));
		}
		if ((presetKey == "_SurfaceSmooth"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 48 + 1, 6));
		}
		if ((presetKey == "_ReflectDist"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 56 + 1, 6));
		}
		if ((presetKey == "_ReflectSpread"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 64 + 1, 6));
		}
		if ((presetKey == "_ReflectionOffset"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 72 + 1, 6));
		}
		if ((presetKey == "_EdgeBlend"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 80 + 1, 6));
		}
		if ((presetKey == "_NormalShore"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 88 + 1, 6));
		}
		if ((presetKey == "_SpecScatterAmt"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 96 + 1, 6));
		}
		if ((presetKey == "_SpecScatterWidth"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 104 + 1, 6));
		}
		if ((presetKey == "_HFoamHeight"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 112 + 1, 6));
		}
		if ((presetKey == "_HFoamAmt"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 120 + 1, 6));
		}
		if ((presetKey == "_HFoamSpread"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 128 + 1, 6));
		}
		if ((presetKey == "_FoamAmt"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 136 + 1, 6));
		}
		if ((presetKey == "_FoamScale"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 144 + 1, 6));
		}
		if ((presetKey == "_EdgeSpread"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 152 + 1, 6));
		}
		if ((presetKey == "_DetailHeight"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 160 + 1, 6));
		}
		if ((presetKey == "_DetailScale"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 168 + 1, 6));
		}
		if ((presetKey == "_UpdateSpeed"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 176 + 1, 6));
		}
		if ((presetKey == "_RippleSensitivity"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 184 + 1, 6));
		}
		if ((presetKey == "_SplashSensitivity"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 192 + 1, 6));
		}
		if ((presetKey == "_ReflectDistUnderAmt"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 200 + 1, 6));
		}
		if ((presetKey == "_UnderRefractionAmount"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 208 + 1, 6));
		}
		if ((presetKey == "_UnderBlurAmount"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 216 + 1, 6));
		}
		if ((presetKey == "_EtherealShift"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 224 + 1, 6));
		}
		if ((presetKey == "_UnderwaterFogDist"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 232 + 1, 6));
		}
		if ((presetKey == "_UnderwaterFogSpread"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 240 + 1, 6));
		}
		if ((presetKey == "_WaveHeight"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 248 + 1, 6));
		}
		if ((presetKey == "_WaveShoreHeight"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 256 + 1, 6));
		}
		if ((presetKey == "_WaveScale"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 264 + 1, 6));
		}
		if ((presetKey == "_WaveShoreScale"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 272 + 1, 6));
		}
		if ((presetKey == "_ShoreSpeed"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 280 + 1, 6));
		}
		if ((presetKey == "_EnableUnderDebris"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 288 + 1, 6));
		}
		if ((presetKey == "_TideAmount"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 296 + 1, 6));
		}
		if ((presetKey == "_TideSpread"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 304 + 1, 6));
		}
		if ((presetKey == "_UnderRefractionScale"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 312 + 1, 6));
		}
		if ((presetKey == "_UnderRefractionSpeed"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 320 + 1, 6));
		}
		if ((presetKey == "_TypeIndex"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 328 + 1, 6));
		}
		if ((presetKey == "_WaveBreakAmt"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 336 + 1, 6));
		}
		if ((presetKey == "_ShallowFoamAmt"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 344 + 1, 6));
		}
		if ((presetKey == "_OverallBright"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 352 + 1, 6));
		}
		if ((presetKey == "_OverallTransparency"))
		{
			setFloatData = float.Parse(useDataString.Substring((wLen * 14) + 360 + 1, 6));
		}
		return setFloatData;
	}

	/// <summary>
	/// Rewrites the whole preset file with the current settings as one record, taking colors mostly
	/// from the surface material and numbers from fields. It rereads the file first, so records
	/// saved since the last load are kept.
	/// </summary>
	public virtual void  PresetSave (string useName)
	{
		this.presetToggleSave = false;
		string setText = null;
		setText = useName;
		UnityEngine.Color tempColor;
		tempColor = default(UnityEngine.Color);
		int origLen = setText.Length;
		this.PresetGetData();
		// origLen comes from the name passed in, before this default replaces an empty one. The
		// default is "my custom preset" plus the record count plus one: with five records it is
		// "my custom preset6", 17 characters, which the padding below brings to 20.
		if ((setText == string.Empty))
		{
			setText = ("my custom preset" + (this.presetDataArray.Length + 1));
		}
		// Names are forced to exactly 20 characters: shorter ones are padded with spaces and
		// longer ones are cut.
		if ((origLen < 20))
		{
			setText = setText.PadRight(20);
		}
		if ((origLen > 20))
		{
			setText = setText.Substring(0, 20);
		}
		// The first eleven colors are read back from the material, which holds what PresetLoad set
		// plus any later writes. The underwater and tide colors come from the fields instead.
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_DepthColor");
		// Channels are written with two decimals, so 0.2 becomes 0.20 and finer detail is lost on
		// saving.
		string setTextColor = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_HighColor");
		string setTextColor2 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_LowColor");
		string setTextColor3 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_DepthColorR");
		string setTextColor4 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_DepthColorG");
		string setTextColor5 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_DepthColorB");
		string setTextColor6 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_SpecColorH");
		string setTextColor7 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_SpecColorL");
		string setTextColor8 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_DynReflColor");
		string setTextColor9 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_FoamColor");
		string setTextColor10 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.thisSuimonoObject.GetComponent<UnityEngine.Renderer>().sharedMaterial.GetColor("_EdgeColor");
		string setTextColor11 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.underwaterColor;
		string setTextColor12 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		tempColor = this.tideColor;
		string setTextColor13 = "(" + tempColor.r.ToString("0.00") + "," + tempColor.g.ToString("0.00") + "," + tempColor.b.ToString("0.00") + "," + tempColor.a.ToString("0.00") + ")";
		// Numbers use the "00.000" format, so 1.5 becomes (01.500), the eight characters per slot
		// that PresetLoad expects.
		string setTextOrthoScale = ("(" + this.overallScale.ToString("00.000")) + ")";
		string setTextLightAbsorb = ("(" + this.lightAbsorb.ToString("00.000")) + ")";
		string setTextLightRefract = ("(" + this.lightRefract.ToString("00.000")) + ")";
		string setTextRefractShift = ("(" + this.refractShift.ToString("00.000")) + ")";
		string setTextBlur = ("(" + this.blurSpread.ToString("00.000")) + ")";
		string setTextSurfaceSm = ("(" + this.surfaceSmooth.ToString("00.000")) + ")";
		string setTextReflectDist = ("(" + this.reflectDist.ToString("00.000")) + ")";
		string setTextReflectSpread = ("(" + this.reflectSpread.ToString("00.000")) + ")";
		string setTextOffset = ("(" + this.reflectionOffset.ToString("00.000")) + ")";
		string setTextEdgeBlend = ("(" + this.edgeBlend.ToString("00.000")) + ")";
		string setTextNormalShore = ("(" + this.normalShore.ToString("00.000")) + ")";
		string setTextSpecAmt = ("(" + this.specScatterAmt.ToString("00.000")) + ")";
		string setTextScatterWidth = ("(" + this.specScatterWidth.ToString("00.000")) + ")";
		string setTextHFoamHeight = ("(" + this.hFoamHeight.ToString("00.000")) + ")";
		string setTextHFoamAmt = ("(" + this.hFoamAmt.ToString("00.000")) + ")";
		string setTextHFoamSpread = ("(" + this.hFoamSpread.ToString("00.000")) + ")";
		string setTextFoamAmt = ("(" + this.foamAmt.ToString("00.000")) + ")";
		string setTextFoamScale = ("(" + this.foamScale.ToString("00.000")) + ")";
		string setTextEdgeSpread = ("(" + this.edgeSpread.ToString("00.000")) + ")";
		string setTextDetHeight = ("(" + this.detailHeight.ToString("00.000")) + ")";
		string setTextDetScale = ("(" + this.detailScale.ToString("00.000")) + ")";
		string setTextUpdate = ("(" + this.UpdateSpeed.ToString("00.000")) + ")";
		string setTextRippleSens = ("(" + this.rippleSensitivity.ToString("00.000")) + ")";
		string setTextSplashSens = ("(" + this.splashSensitivity.ToString("00.000")) + ")";
		string setTextReflectRelAmt = ("(" + this.reflectDistUnderAmt.ToString("00.000")) + ")";
		string setTextUnderRefrAmount = ("(" + this.underRefractionAmount.ToString("00.000")) + ")";
		string setTextUnderBlurAmount = ("(" + this.underBlurAmount.ToString("00.000")) + ")";
		string setTextEtheral = ("(" + this.etherealShift.ToString("00.000")) + ")";
		string setTextFogDist = ("(" + this.underwaterFogDist.ToString("00.000")) + ")";
		string setTextFogSpread = ("(" + this.underwaterFogSpread.ToString("00.000")) + ")";
		string setTextWaveHeight = ("(" + this.waveHeight.ToString("00.000")) + ")";
		string setTextWaveShoreHeight = ("(" + this.waveShoreHeight.ToString("00.000")) + ")";
		string setTextWaveScale = ("(" + this.waveScale.ToString("00.000")) + ")";
		string setTextWaveShoreScale = ("(" + this.waveShoreScale.ToString("00.000")) + ")";
		string setTextShoreSpeed = ("(" + this.shoreSpeed.ToString("00.000")) + ")";
		this.enableUnderDebrisWrite = 0;
		if ((this.enableUnderDebris))
		{
			this.enableUnderDebrisWrite = 1;
		}
		string setTextDebrisUnder = ("(" + this.enableUnderDebrisWrite.ToString("00.000")) + ")";
		string setTextTide = ("(" + this.tideAmount.ToString("00.000")) + ")";
		string setTextTideSpread = ("(" + this.tideSpread.ToString("00.000")) + ")";
		string setTextUnderwaterRefractionScale = ("(" + this.underRefractionScale.ToString("00.000")) + ")";
		string setTextUnderwaterRefractionSpeed = ("(" + this.underRefractionSpeed.ToString("00.000")) + ")";
		// typeIndex is an int but uses the same format, so 2 is saved as (02.000).
		string setTextTypeIndex = ("(" + this.typeIndex.ToString("00.000")) + ")";
		string setTextWaveBreakAmt = ("(" + this.waveBreakAmt.ToString("00.000")) + ")";
		string setTextShallowFoamAmt = ("(" + this.shallowFoamAmt.ToString("00.000")) + ")";
		string setTextOverallBright = ("(" + this.overallBright.ToString("00.000")) + ")";
		string setTextOverallTrans = ("(" + this.overallTransparency.ToString("00.000")) + ")";
		// The order of concatenation fixes each slot's offset. The name plus one space makes 21
		// characters, matching wLen in the readers.
		string setTextGlower = (((((((((((((setText + " ") + setTextColor) + setTextColor2) + setTextColor3) + setTextColor4) + setTextColor5) + setTextColor6) + setTextColor7) + setTextColor8) + setTextColor9) + setTextColor10) + setTextColor11) + setTextColor12) + setTextColor13;

		// This literal fills slot 4, which no reader parses; removing it would shift every later
		// float by eight characters.
		setTextGlower = setTextGlower + setTextOrthoScale + setTextLightAbsorb + setTextLightRefract + setTextRefractShift + "(00.000)" + setTextBlur + setTextSurfaceSm + setTextReflectDist + setTextReflectSpread + setTextOffset;

		setTextGlower = setTextGlower + setTextEdgeBlend + setTextNormalShore + setTextSpecAmt + setTextScatterWidth + setTextHFoamHeight + setTextHFoamAmt + setTextHFoamSpread + setTextFoamAmt + setTextFoamScale + setTextEdgeSpread;
		setTextGlower = setTextGlower + setTextDetHeight + setTextDetScale + setTextUpdate + setTextRippleSens + setTextSplashSens + setTextReflectRelAmt + setTextUnderRefrAmount + setTextUnderBlurAmount;
		setTextGlower = setTextGlower + setTextEtheral + setTextFogDist + setTextFogSpread + setTextWaveHeight + setTextWaveShoreHeight + setTextWaveScale;
		setTextGlower = setTextGlower + setTextWaveShoreScale + setTextShoreSpeed + setTextDebrisUnder + setTextTide + setTextTideSpread + setTextUnderwaterRefractionScale + setTextUnderwaterRefractionSpeed;
		// Sixteen zero slots pad the record after the transparency slot.
		setTextGlower = setTextGlower + setTextTypeIndex + setTextWaveBreakAmt + setTextShallowFoamAmt + setTextOverallBright + setTextOverallTrans + "(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)(00.000)";

		bool onlyReplace = false;
		string useDataString = null;
		string fetchDataString = null;
		int fetchStrLen = 0;
		int i = 0;
		// An existing record whose first 20 characters equal the padded name is replaced in
		// memory, and the search stops at the first match. Otherwise the new record is appended
		// when the file is written. Every record needs at least 20 characters, since Substring(0,
		// 20) throws on a shorter one.
		for (i = 0; i < this.presetDataArray.Length; i++)
		{
			useDataString = this.presetDataArray[i];
			fetchDataString = useDataString.Substring(0, 20);
			fetchStrLen = fetchDataString.Length;
			if ((fetchStrLen < 20))
			{
				fetchDataString = fetchDataString.PadRight(20);
			}
			if ((fetchStrLen > 20))
			{
				fetchDataString = fetchDataString.Substring(0, 20);
			}
			if ((fetchDataString == setText))
			{
				onlyReplace = true;
				this.presetDataArray[i] = setTextGlower;
				break;
			}
		}

		string setPath = this.baseDir + this.presetFile;
		// The writer truncates the file, then writes the records joined by "\n" with no trailing
		// newline. That keeps PresetGetData's split from producing an empty last record.
		System.IO.StreamWriter sw = new System.IO.StreamWriter(UnityEngine.Application.dataPath + "/" + setPath);
		sw.AutoFlush = true;

		for (int n = 0; n < this.presetDataArray.Length; n++)
		{
			sw.Write(this.presetDataArray[n]);
			if ((n != (this.presetDataArray.Length - 1)))
			{
				sw.Write("\n");
			}
		}
		if (!onlyReplace)
		{
			// A new record goes after all the others, carrying its own leading separator.
			sw.Write("\n" + setTextGlower);
		}

		sw.Close();
		UnityEngine.Debug.Log("Preset '" + this.presetSaveName + "' has been saved!");
	}

	/// <summary>
	/// Renames every record whose 20-character name matches oldName, keeping the rest of each
	/// record from index 20 on, then rewrites the whole file. Both names are padded or cut to 20
	/// characters. An unmatched oldName writes the file back unchanged.
	/// </summary>
	public virtual void  PresetRename (string oldName, string newName)
	{
		string setText = null;
		setText = oldName;

		string setText2 = null;
		setText2 = newName;
		this.PresetGetData();
		if ((setText.Length < 20))
		{
			setText = setText.PadRight(20);
		}
		if ((setText.Length > 20))
		{
			setText = setText.Substring(0, 20);
		}
		if ((setText2.Length < 20))
		{
			setText2 = setText2.PadRight(20);
		}
		if ((setText2.Length > 20))
		{
			setText2 = setText2.Substring(0, 20);
		}
		string useDataString = null;
		string fetchDataString = null;
		int i = 0;
		for (i = 0; i < this.presetDataArray.Length; i++)
		{
			useDataString = this.presetDataArray[i];
			fetchDataString = useDataString.Substring(0, 20);
			if ((fetchDataString == setText))
			{
				string resetDataString = this.presetDataArray[i];
				// Substring(20, ...) keeps the separating space at index 20, so every layout
				// offset stays valid.
				resetDataString = setText2 + useDataString.Substring(20, (useDataString.Length - 20));
				this.presetDataArray[i] = resetDataString;
			}
		}

		string setPath = this.baseDir + this.presetFile;
		System.IO.StreamWriter sw = new System.IO.StreamWriter(UnityEngine.Application.dataPath + "/" + setPath);
		sw.AutoFlush = true;

		for (int n = 0; n < this.presetDataArray.Length; n++)
		{
			sw.Write(this.presetDataArray[n]);
			if ((n != (this.presetDataArray.Length - 1)))
			{
				sw.Write("\n");
			}
		}

		sw.Close();
		UnityEngine.Debug.Log("Preset '" + oldName + "' has been renamed to " + newName + "!");
	}

	/// <summary>
	/// Rewrites the file without any record whose name field matches preName, dropping every match
	/// rather than just the first. presetDataArray itself is not changed, so it still holds the
	/// deleted record until PresetGetData runs again.
	/// </summary>
	public virtual void  PresetDelete (string preName)
	{
		string setText = null;
		setText = preName;
		this.PresetGetData();
		if ((setText.Length < 20))
		{
			setText = setText.PadRight(20);
		}
		if ((setText.Length > 20))
		{
			setText = setText.Substring(0, 20);
		}
		string useDataString = null;
		string fetchDataString = null;

		string setPath = this.baseDir + this.presetFile;
		// The writer truncates the file before the loop, so the array contents, not the old file,
		// decide what is written.
		System.IO.StreamWriter sw = new System.IO.StreamWriter(UnityEngine.Application.dataPath + "/" + setPath);
		sw.AutoFlush = true;
		bool written = false;

		for (int n = 0; n < this.presetDataArray.Length; n++)
		{
			useDataString = this.presetDataArray[n];
			fetchDataString = useDataString.Substring(0, 20);
			if ((fetchDataString != setText))
			{
				// The separator goes before every record but the first one written, so the file
				// never ends with a newline, even when the last record is the one skipped.
				if (written)
				{
					sw.Write("\n");
				}
				sw.Write(this.presetDataArray[n]);
				written = true;
			}
		}
		sw.Close();
		UnityEngine.Debug.Log("Preset '" + preName + "' has been deleted!");
	}

	/// <summary>
	/// Advances the blend by one step and writes a mix of the two records into the fields.
	/// Color.Lerp and Mathf.Lerp clamp the factor to 0..1, so an overshoot on the last step lands
	/// on the target. With presetTransitionTime 3 and deltaTime 0.02, each call adds about 0.0067,
	/// and the blend completes after 150 calls.
	/// </summary>
	public virtual void  PresetDoTransition ()
	{
		// A presetTransitionTime of 0 with a positive deltaTime makes the step infinite, which the
		// clamped Lerps turn into an immediate jump to the target.
		this.presetTransitionCurrent += UnityEngine.Time.deltaTime / this.presetTransitionTime;
		// Each value parses both records again, so one step searches and parses the records twice
		// per blended value.
		this.depthColor = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_DepthColor"), this.PresetGetColor(this.presetTransIndexTo, "_DepthColor"), this.presetTransitionCurrent);
		this.colorSurfHigh = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_HighColor"), this.PresetGetColor(this.presetTransIndexTo, "_HighColor"), this.presetTransitionCurrent);
		this.colorSurfLow = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_LowColor"), this.PresetGetColor(this.presetTransIndexTo, "_LowColor"), this.presetTransitionCurrent);
		this.depthColorR = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_DepthColorR"), this.PresetGetColor(this.presetTransIndexTo, "_DepthColorR"), this.presetTransitionCurrent);
		this.depthColorG = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_DepthColorG"), this.PresetGetColor(this.presetTransIndexTo, "_DepthColorG"), this.presetTransitionCurrent);
		this.depthColorB = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_DepthColorB"), this.PresetGetColor(this.presetTransIndexTo, "_DepthColorB"), this.presetTransitionCurrent);
		this.specColorH = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_SpecColorH"), this.PresetGetColor(this.presetTransIndexTo, "_SpecColorH"), this.presetTransitionCurrent);
		this.specColorL = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_SpecColorL"), this.PresetGetColor(this.presetTransIndexTo, "_SpecColorL"), this.presetTransitionCurrent);
		this.colorDynReflect = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_DynReflColor"), this.PresetGetColor(this.presetTransIndexTo, "_DynReflColor"), this.presetTransitionCurrent);
		this.foamColor = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_FoamColor"), this.PresetGetColor(this.presetTransIndexTo, "_FoamColor"), this.presetTransitionCurrent);
		this.edgeColor = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_EdgeColor"), this.PresetGetColor(this.presetTransIndexTo, "_EdgeColor"), this.presetTransitionCurrent);
		this.underwaterColor = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_UnderwaterColor"), this.PresetGetColor(this.presetTransIndexTo, "_UnderwaterColor"), this.presetTransitionCurrent);
		this.tideColor = UnityEngine.Color.Lerp(this.PresetGetColor(this.presetTransIndexFrm, "_TideColor"), this.PresetGetColor(this.presetTransIndexTo, "_TideColor"), this.presetTransitionCurrent);
		
		this.lightAbsorb = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_LightAbsorb"), this.PresetGetFloat(this.presetTransIndexTo, "_LightAbsorb"), this.presetTransitionCurrent);
		this.lightRefract = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_LightRefract"), this.PresetGetFloat(this.presetTransIndexTo, "_LightRefract"), this.presetTransitionCurrent);
		this.refractShift = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_RefractShift"), this.PresetGetFloat(this.presetTransIndexTo, "_RefractShift"), this.presetTransitionCurrent);
		this.blurSpread = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_BlurSpread"), this.PresetGetFloat(this.presetTransIndexTo, "_BlurSpread"), this.presetTransitionCurrent);
		this.surfaceSmooth = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_SurfaceSmooth"), this.PresetGetFloat(this.presetTransIndexTo, "_SurfaceSmooth"), this.presetTransitionCurrent);
		this.reflectDist = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_ReflectDist"), this.PresetGetFloat(this.presetTransIndexTo, "_ReflectDist"), this.presetTransitionCurrent);
		this.reflectSpread = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_ReflectSpread"), this.PresetGetFloat(this.presetTransIndexTo, "_ReflectSpread"), this.presetTransitionCurrent);
		this.reflectionOffset = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_ReflectionOffset"), this.PresetGetFloat(this.presetTransIndexTo, "_ReflectionOffset"), this.presetTransitionCurrent);
		this.edgeBlend = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_EdgeBlend"), this.PresetGetFloat(this.presetTransIndexTo, "_EdgeBlend"), this.presetTransitionCurrent);
		this.normalShore = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_NormalShore"), this.PresetGetFloat(this.presetTransIndexTo, "_NormalShore"), this.presetTransitionCurrent);
		this.specScatterAmt = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_SpecScatterAmt"), this.PresetGetFloat(this.presetTransIndexTo, "_SpecScatterAmt"), this.presetTransitionCurrent);
		this.specScatterWidth = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_SpecScatterWidth"), this.PresetGetFloat(this.presetTransIndexTo, "_SpecScatterWidth"), this.presetTransitionCurrent);
		this.hFoamHeight = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_HFoamHeight"), this.PresetGetFloat(this.presetTransIndexTo, "_HFoamHeight"), this.presetTransitionCurrent);
		this.hFoamAmt = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_HFoamAmt"), this.PresetGetFloat(this.presetTransIndexTo, "_HFoamAmt"), this.presetTransitionCurrent);
		this.hFoamSpread = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_HFoamSpread"), this.PresetGetFloat(this.presetTransIndexTo, "_HFoamSpread"), this.presetTransitionCurrent);
		this.foamAmt = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_FoamAmt"), this.PresetGetFloat(this.presetTransIndexTo, "_FoamAmt"), this.presetTransitionCurrent);
		this.foamScale = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_FoamScale"), this.PresetGetFloat(this.presetTransIndexTo, "_FoamScale"), this.presetTransitionCurrent);
		this.edgeSpread = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_EdgeSpread"), this.PresetGetFloat(this.presetTransIndexTo, "_EdgeSpread"), this.presetTransitionCurrent);
		this.detailHeight = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_DetailHeight"), this.PresetGetFloat(this.presetTransIndexTo, "_DetailHeight"), this.presetTransitionCurrent);
		this.UpdateSpeed = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_UpdateSpeed"), this.PresetGetFloat(this.presetTransIndexTo, "_UpdateSpeed"), this.presetTransitionCurrent);
		this.rippleSensitivity = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_RippleSensitivity"), this.PresetGetFloat(this.presetTransIndexTo, "_RippleSensitivity"), this.presetTransitionCurrent);
		this.splashSensitivity = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_SplashSensitivity"), this.PresetGetFloat(this.presetTransIndexTo, "_SplashSensitivity"), this.presetTransitionCurrent);
		this.reflectDistUnderAmt = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_ReflectDistUnderAmt"), this.PresetGetFloat(this.presetTransIndexTo, "_ReflectDistUnderAmt"), this.presetTransitionCurrent);
		this.underRefractionAmount = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_UnderRefractionAmount"), this.PresetGetFloat(this.presetTransIndexTo, "_UnderRefractionAmount"), this.presetTransitionCurrent);
		this.underBlurAmount = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_UnderBlurAmount"), this.PresetGetFloat(this.presetTransIndexTo, "_UnderBlurAmount"), this.presetTransitionCurrent);
		this.etherealShift = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_EtherealShift"), this.PresetGetFloat(this.presetTransIndexTo, "_EtherealShift"), this.presetTransitionCurrent);
		this.underwaterFogDist = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_UnderwaterFogDist"), this.PresetGetFloat(this.presetTransIndexTo, "_UnderwaterFogDist"), this.presetTransitionCurrent);
		this.underwaterFogSpread = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_UnderwaterFogSpread"), this.PresetGetFloat(this.presetTransIndexTo, "_UnderwaterFogSpread"), this.presetTransitionCurrent);
		this.waveHeight = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_WaveHeight"), this.PresetGetFloat(this.presetTransIndexTo, "_WaveHeight"), this.presetTransitionCurrent);
		this.waveShoreHeight = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_WaveShoreHeight"), this.PresetGetFloat(this.presetTransIndexTo, "_WaveShoreHeight"), this.presetTransitionCurrent);
		this.waveShoreScale = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_WaveShoreScale"), this.PresetGetFloat(this.presetTransIndexTo, "_WaveShoreScale"), this.presetTransitionCurrent);
		this.shoreSpeed = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_ShoreSpeed"), this.PresetGetFloat(this.presetTransIndexTo, "_ShoreSpeed"), this.presetTransitionCurrent);
		this.tideAmount = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_TideAmount"), this.PresetGetFloat(this.presetTransIndexTo, "_TideAmount"), this.presetTransitionCurrent);
		this.tideSpread = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_TideSpread"), this.PresetGetFloat(this.presetTransIndexTo, "_TideSpread"), this.presetTransitionCurrent);
		this.underRefractionSpeed = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_UnderRefractionSpeed"), this.PresetGetFloat(this.presetTransIndexTo, "_UnderRefractionSpeed"), this.presetTransitionCurrent);
		this.waveBreakAmt = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_WaveBreakAmt"), this.PresetGetFloat(this.presetTransIndexTo, "_WaveBreakAmt"), this.presetTransitionCurrent);
		this.shallowFoamAmt = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_ShallowFoamAmt"), this.PresetGetFloat(this.presetTransIndexTo, "_ShallowFoamAmt"), this.presetTransitionCurrent);
		this.overallBright = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_OverallBright"), this.PresetGetFloat(this.presetTransIndexTo, "_OverallBright"), this.presetTransitionCurrent);
		this.overallTransparency = UnityEngine.Mathf.Lerp(this.PresetGetFloat(this.presetTransIndexFrm, "_OverallTransparency"), this.PresetGetFloat(this.presetTransIndexTo, "_OverallTransparency"), this.presetTransitionCurrent);
		// On completion presetIndex points at the target and progress restarts at 0. PresetLoad is
		// not called, so the material colors PresetLoad sets are not refreshed here.
		if ((this.presetTransitionCurrent >= 1))
		{
			this.presetIndex = this.presetTransIndexTo;
			this.presetStartTransition = false;
			this.presetTransitionCurrent = 0;
		}
	}

	/// <summary>
	/// Loads the preset file and splits it on '\n' into presetDataArray. presetOptions comes from a
	/// second split, so cutting it down to display names leaves the full records in presetDataArray
	/// intact. Each line needs at least 20 characters, since Substring(0, 20) throws on a shorter
	/// one.
	/// </summary>
	public virtual void  PresetGetData ()
	{
		string setPath = this.baseDir + this.presetFile;
		System.IO.StreamReader reader = new System.IO.StreamReader(UnityEngine.Application.dataPath + "/" + setPath);
		this.presetDataString = reader.ReadToEnd();
		reader.Close();
		this.presetDataArray = this.presetDataString.Split("\n"[0]);
		string[] standardOptions = this.presetDataString.Split("\n"[0]);
		this.presetOptions = standardOptions;
		// Each option is the name field with its padding trimmed, so "my custom preset" followed
		// by four spaces becomes "my custom preset".
		for (int p = 0; p < this.presetOptions.Length; p++)
		{
			this.presetOptions[p] = standardOptions[p].Substring(0, 20);
			this.presetOptions[p] = this.presetOptions[p].Trim();
		}
	}

	/// <summary>
	/// Rounds to three decimals through Mathf.Round: 1.23456 becomes 1234.56, rounds to 1235, and
	/// returns 1.235. The result is the nearest float, so a value like 0.1 is not an exact decimal.
	/// </summary>
	public virtual float floatRound (float inFloat)
	{
		float outFloat = 0;
		outFloat = UnityEngine.Mathf.Round(inFloat * 1000f) / 1000f;
		return outFloat;
	}

}
