/*
 * Checks how the water object handles the presets file and how it behaves at run time: reading the
 * shipped _PRESETS.txt, loading a record into the child materials at Start, animating them
 * afterwards, saving, renaming, deleting and blending presets, and splashing for tracked
 * colliders. Water builds the whole hierarchy, with the module optional, and runs one frame.
 * Read-only tests point Application.dataPath at the src folder that Src finds. Tests that write
 * the file work on a separate copy made by Copy.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class WaterTests
{
	// The folder that holds Resources/_PRESETS.txt as shipped (src/).
	private static string Src()
	{
		string d = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "src", "Resources", "_PRESETS.txt"))) d = Path.GetDirectoryName(d);
		return Path.Combine(d, "src");
	}

	// A copy of the shipped presets file in a temp folder, for tests that write it.
	private static string Copy()
	{
		// A GUID in N format gives each copy its own folder, so writes never reach the shipped
		// file or another test's copy.
		string d = Path.Combine(Path.GetTempPath(), "water" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(d, "Resources"));
		File.Copy(Path.Combine(Src(), "Resources", "_PRESETS.txt"), Path.Combine(d, "Resources", "_PRESETS.txt"));
		return d;
	}

	// The module with its shader library and sound, the water (at y -1, scale 10) with its children sharing one material asset, presets read as the editor does; runs the first frame (Start).
	private static SuimonoObject Water(string dataPath, int presetIndex, Action<SuimonoObject> setUp = null, bool module = true)
	{
		Scene.New();
		Application.dataPath = dataPath;
		if (module) Scene.Add<SuimonoModule>("SUIMONO_Module", m => {
			var lib = m.gameObject.AddComponent<SuimonoModuleLib>();
			lib.shader1 = Shader.Find("surface"); lib.shader2 = Shader.Find("under"); lib.shader3 = Shader.Find("underFX"); lib.shader4 = Shader.Find("scale");
			m.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "splash" };
		});
		var w = Scene.Add<SuimonoObject>("Water", s => {
			s.baseDir = ""; s.presetFile = "/Resources/_PRESETS.txt";
			// The presets are read before presetIndex is set, inside the callback, so the record
			// choice is in place before Awake and Start.
			s.PresetGetData();
			s.presetIndex = presetIndex;
			if (setUp != null) setUp(s);
		});
		var asset = new Material(Shader.Find("water"));
		foreach (string n in new[] { "Suimono_Object", "Suimono_ObjectScale" })
			Scene.Add<MeshRenderer>(n, r => r.sharedMaterial = asset, w.transform);
		new GameObject("Suimono_reflectionObject").transform.parent = w.transform;
		Scene.Add<Suimono_flowGenerator>("Suimono_shorelineObject", null, w.transform);
		w.transform.position = new Vector3(0, -1, 0);
		w.transform.localScale = new Vector3(10, 1, 10);
		Engine.Frame(0.02f);
		return w;
	}

	private static Material Mat(SuimonoObject w, string child) { return w.transform.Find(child).GetComponent<Renderer>().sharedMaterial; }
	private static AudioSource Sound() { return GameObject.Find("SUIMONO_Module").GetComponent<AudioSource>(); }

	[Fact]
	public void TheShippedPresetsFileReadsAsTwoRecordsOfPlainValues()
	{
		Scene.New();
		Application.dataPath = Src();
		var w = Scene.Add<SuimonoObject>("Water", s => { s.baseDir = ""; s.presetFile = "/Resources/_PRESETS.txt"; });
		w.PresetGetData();
		// The shipped file holds exactly two records, and their names come out as "default" and
		// "calm lake".
		Assert.Equal(new[] { "default", "calm lake" }, w.presetOptions);
		// The data string keeps no carriage returns and no trailing newline, which would otherwise
		// add an empty record.
		Assert.DoesNotContain("\r", w.presetDataString);
		Assert.False(w.presetDataString.EndsWith("\n"));
		Assert.Equal(new Color(0.6f, 0.7f, 0.6f, 1f), w.PresetGetColor(1, "_TideColor"));
		Assert.Equal(0.8f, w.PresetGetFloat(1, "_OverallTransparency"));
	}

	[Fact]
	public void StartLoadsThePresetIntoOwnMaterialsThenTheLoopAnimatesThem()
	{
		var w = Water(Src(), 1);
		Material surface = Mat(w, "Suimono_Object");
		Assert.Equal("water", surface.shader.name);
		Assert.Equal(w.PresetGetColor(1, "_DepthColor"), surface.GetColor("_DepthColor"));
		Assert.Equal(10f, surface.GetFloat("_DepthAmt"));
		Assert.Equal(1f, surface.GetFloat("_WaveHeight"));
		// The scale child gets the module's "scale" shader and a zeroed depth colour, while the
		// surface keeps "water" with preset 1's values.
		Assert.Equal("scale", Mat(w, "Suimono_ObjectScale").shader.name);
		Assert.Equal(new Color(0, 0, 0, 0), Mat(w, "Suimono_ObjectScale").GetColor("_DepthColor"));
		Assert.False(w.hasStarted);
		// hasStarted is still false right after Start and becomes true within about a quarter
		// second of frames.
		Engine.Run(0.26f, 0.02f);
		Assert.True(w.hasStarted);
		Engine.Run(1.72f, 0.02f);
		float t = w.startTime;
		Assert.True(t > 1.9f);
		// The wave texture scrolls at -0.1 per second of startTime, so for t just over 1.9 the x
		// offset is about -0.19.
		Assert.Equal(-0.1f * t, surface.GetTextureOffset("_WaveTex").x, 4);
		Assert.Equal(w.floatRound(-3.5f + Mathf.Sin(t * 0.75f) * 4.5f), surface.GetFloat("_ShoreAmt"));
		Assert.Equal(w.floatRound(0.3f + Mathf.Sin(t * 0.45f) * 0.2f), surface.GetFloat("_TideAmount"));
		Assert.False(w.transform.Find("Suimono_ObjectScale").GetComponent<Renderer>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutTheModuleStartStillLoadsThePresetAndTheLoopRuns()
	{
		var w = Water(Src(), 1, module: false);
		Engine.Run(0.3f, 0.02f);
		Assert.True(w.hasStarted);
		Assert.Equal(10f, Mat(w, "Suimono_Object").GetFloat("_DepthAmt"));
		// Without the module there is no shader library, so the scale child keeps its "water"
		// shader.
		Assert.Equal("water", Mat(w, "Suimono_ObjectScale").shader.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SetPresetThenPresetLoadLoadsThatRecordAndAnIndexPastTheEndTheLast()
	{
		var w = Water(Src(), 0);
		w.SetPreset(1);
		w.PresetLoad();
		Engine.Run(0.1f, 0.02f);
		Assert.Equal(new Color(0.05f, 0.3f, 0.25f, 1f), Mat(w, "Suimono_Object").GetColor("_DepthColor"));
		Assert.Equal(w.PresetGetColor(1, "_FoamColor"), Mat(w, "Suimono_Object").GetColor("_FoamColor"));
		Assert.Equal(w.PresetGetColor(1, "_EdgeColor"), Mat(w, "Suimono_Object").GetColor("_EdgeColor"));
		Assert.Equal(w.PresetGetFloat(1, "_LightAbsorb"), w.lightAbsorb);
		w.SetPreset(0);
		w.PresetLoad();
		// An index past the end, 9 here with two records, loads the last record, so lightAbsorb
		// reads preset 1's 0.4.
		w.presetIndex = 9;
		w.PresetLoad();
		Assert.Equal(0.4f, w.lightAbsorb);
	}

	[Fact]
	public void PresetSaveAppendsOrReplacesTheRecordAndItLoadsBack()
	{
		var w = Water(Copy(), 0);
		Material surface = Mat(w, "Suimono_Object");
		surface.SetColor("_DepthColor", new Color(0.5f, 0.4f, 0.3f, 0.2f));
		w.PresetSave("mine");
		// An empty name gets the generated name "my custom preset4". Saving "mine" again replaces
		// its record, so the names list grows by two, not three.
		w.PresetSave("");
		surface.SetColor("_DepthColor", new Color(0.1f, 0.2f, 0.3f, 0.4f));
		w.waveHeight = 7.25f;
		w.PresetSave("mine");
		w.PresetGetData();
		Assert.Equal(new[] { "default", "calm lake", "mine", "my custom preset4" }, w.presetOptions);
		w.waveHeight = 0;
		w.SetPreset(2);
		w.PresetLoad();
		Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.4f), w.depthColor);
		Assert.Equal(7.25f, w.waveHeight);
	}

	[Fact]
	public void PresetRenameChangesOnlyTheNameAndDeletingTheLastRecordLeavesTheFileLoadable()
	{
		var w = Water(Copy(), 0);
		// The record from character 20 on is compared before and after the rename to show that
		// only the name changed.
		string rest = w.presetDataArray[1].Substring(20);
		w.PresetRename("calm lake", "still pond");
		w.PresetGetData();
		Assert.Equal(new[] { "default", "still pond" }, w.presetOptions);
		Assert.Equal(rest, w.presetDataArray[1].Substring(20));
		// Deleting the last record must still leave a file that PresetGetData reads as one record.
		w.PresetDelete("still pond");
		w.PresetGetData();
		Assert.Equal(new[] { "default" }, w.presetOptions);
	}

	[Fact]
	public void APresetTransitionBlendsByDeltaTimeOverItsTimeThenTheTargetIsCurrent()
	{
		var w = Water(Src(), 0);
		w.SetPresetTransition(0, 1, 0.125f);
		int calls = 0;
		// With 1/32 s frames, a 0.125 s transition needs 0.125 × 32 = 4 calls before
		// presetStartTransition turns off.
		while (w.presetStartTransition) { Engine.Frame(1f / 32); w.PresetDoTransition(); calls++; }
		Assert.Equal(4, calls);
		Assert.Equal(1, w.presetIndex);
		Assert.Equal(0.4f, w.lightAbsorb);
		w.SetLerpTransition(1, 0, 0.125f);
		// SetLerpTransition applies a single step of deltaTime over the time, (1/32) / 0.125 =
		// 0.25, from 0.4 toward preset 0's value, and leaves presetIndex at 1.
		Assert.Equal(Mathf.Lerp(0.4f, 0.125f, 0.25f), w.lightAbsorb, 5);
		Assert.Equal(1, w.presetIndex);
	}

	[Fact]
	public void AMovedTrackedColliderPastItsTimerSplashesAtTheWaterHeight()
	{
		var w = Water(Src(), 0, s => {
			var bola = Scene.Add<BoxCollider>("Bola");
			bola.transform.position = new Vector3(2, 5, 3);
			s.CurrentCollider = new UnityScript.Lang.Array(bola);
			s.CurrCollPos = new UnityScript.Lang.Array(Vector3.zero);
			s.objectRingsTimes = new UnityScript.Lang.Array(1f);
		});
		// The collider moved from its recorded origin and its timer of 1 passes, so one splash
		// sounds at volume 0.7, placed at the water's height of -1.
		w.CallCollisionFunction();
		Assert.Equal(0.7f, Assert.Single(Sound().played).Value);
		Assert.True(Scene.Near(new Vector3(2, -1, 3), Sound().transform.position));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SplashesNeedTheTimerAboveItsLimitAndAMoveAndDropDestroyedColliders()
	{
		Collider a = null, b = null, c = null;
		var w = Water(Src(), 0, s => {
			a = Scene.Add<BoxCollider>("A", x => x.gameObject.AddComponent<fx_splashEffects>().splashRingsSize = 0.21f);
			b = Scene.Add<BoxCollider>("B");
			c = Scene.Add<BoxCollider>("C");
			b.transform.position = new Vector3(5, 0, 5);
			s.CurrentCollider = new UnityScript.Lang.Array(a, b, c);
			s.CurrCollPos = new UnityScript.Lang.Array(Vector3.one, new Vector3(5, -1, 5), Vector3.one);
			s.objectRingsTimes = new UnityScript.Lang.Array(0.2f, 1f, 1f);
		});
		// C is destroyed and a frame is run before the checks, so its entry should be dropped from
		// the tracked list.
		UnityEngine.Object.Destroy(c.gameObject);
		Engine.Frame(0.02f);
		w.CallCollisionFunction();
		w.CallCollisionFunction();
		// A moved but its timer of 0.2 sits under the 0.21 on its fx_splashEffects. B moved with a
		// timer of 1, so across both calls only B splashes, once.
		Assert.Equal(1f, Assert.Single(Sound().played).Value);
		Assert.Equal(new[] { a, b }, w.CurrentColliders);
	}
}
