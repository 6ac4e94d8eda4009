/*
 * Drives the HUD and small scene scripts through timed frames and checks what each leaves behind.
 * The scripts covered are sun pickups with their score panels, the spinning sun parts, rising
 * points and question marks, the level and frame-rate labels, click selection, the water hole
 * following bombs, control hints, the quick-mode check, the cursor, explosion particles, audio
 * volume and grass under pause. Every test starts from Scene.New, which returns the level's main
 * script. It advances time only through Engine.Frame or Engine.Run, mostly in steps of dt, and
 * ends by asserting that Engine.Errors is empty. Helpers such as Path, NewSol, NewHole and Hints
 * build, before the first frame, the objects the scripts are expected to move or score into.
 */
using System.Reflection;
using UnityEngine;
using WelnoVan;
using Xunit;

public class HudTests
{
	/// <summary>
	/// 0.02 s per frame is 50 frames a second, which the frame counts in the tests below are worked
	/// out from.
	/// </summary>
	const float dt = 0.02f;

	static GameObject Path(string path)
	{
		// The first name is looked up as a root through GameObject.Find("/" + n) and later names
		// as children through Transform.Find. A missing level is created and parented under the
		// previous one, so the same path given twice returns the same object instead of a
		// duplicate.
		Transform t = null;
		foreach (string n in path.Split('/')) { var go = t == null ? GameObject.Find("/" + n) : null; if (go == null) { go = t != null && t.Find(n) ? t.Find(n).gameObject : new GameObject(n); go.transform.parent = t; } t = go.transform; }
		return t.gameObject;
	}

	static Sol NewSol(string name)
	{
		// The circle gets a MeshRenderer and the rays a SkinnedMeshRenderer, the two renderers
		// whose enabled state the map-sun test checks.
		var circulo = Scene.Add<SolCirculo>("Circulo", c => c.gameObject.AddComponent<MeshRenderer>());
		var rayitas = Scene.Add<SolRayitas>("Rayitas", r => r.gameObject.AddComponent<SkinnedMeshRenderer>());
		// The collider is what pickup disables, the audio source plays the pickup sound, and the
		// "Luz" child is the light whose fading the first test measures.
		var sol = Scene.Add<Sol>(name, s => {
			s.circulo = circulo.gameObject; s.rayitas = rayitas.gameObject;
			s.gameObject.AddComponent<BoxCollider>();
			s.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "sol" };
			new GameObject("Luz").AddComponent<Light>().transform.parent = s.transform;
		});
		sol.transform.position = new Vector3(4, 2, 0);
		// SolPos and both ShowPoints panels must exist under exactly these paths before the first
		// frame, because Score and the first test read them back by path.
		Path("HUD/MetaObjects/SolPos");
		foreach (string s in new[] { "ScoreSol", "ScoreSolMapa" }) Path("HUD/MainHUD/Camera/Anchor/Panel2/" + s).AddComponent<ShowPoints>();
		return sol;
	}

	/// <summary>
	/// This throws unless NewSol built the panel first, since Find returns null for a missing path.
	/// </summary>
	static int Score(string s) { return GameObject.Find("/HUD/MainHUD/Camera/Anchor/Panel2/" + s).GetComponent<ShowPoints>().points; }

	[Fact]
	public void SolIsTakenOnceFadesItsLightAndGoes()
	{
		var main = Scene.New();
		Application.platform = RuntimePlatform.OSXPlayer;
		PlayerPrefs.SetFloat("FXVolume", 50);
		Sol sol = NewSol("Sol");
		GameObject circulo = sol.circulo;
		// One frame runs the sun's start-up before any trigger arrives.
		Engine.Frame(dt);
		// Two rabbits enter in the same frame, yet the asserts expect a single pickup: one sound,
		// one entry in solesCogidos, and 1000 points rather than 2000.
		sol.SendMessage("OnTriggerEnter", Box("Rabbit", Vector3.zero).GetComponent<Collider>());
		sol.SendMessage("OnTriggerEnter", Box("Rabbit", Vector3.zero).GetComponent<Collider>());
		Assert.Equal("soldesaparece", sol.name);
		Assert.False(sol.collider.enabled);
		Assert.Equal(0.5f, Assert.Single(sol.audio.played).Value);
		Assert.Equal(new[] { "soldesaparece" }, main.solesCogidos);
		// SolPos is expected 3 units above the sun: (4,2,0) becomes (4,5,0).
		Assert.True(Scene.Near(new Vector3(4, 5, 0), GameObject.Find("/HUD/MetaObjects/SolPos").transform.position));
		Assert.Equal(1000, Score("ScoreSol"));
		Assert.Equal(1000, main.puntos);
		// The circle stays visible right after pickup and is destroyed only by the next frame.
		// Comparing a destroyed UnityEngine.Object with null gives true, which is how these tests
		// see destruction.
		Assert.True(circulo.GetComponent<Renderer>().enabled);
		Engine.Frame(dt);
		Assert.True(circulo == null);
		// The light is expected near 0.5, to one decimal, after 0.98 s, and the whole sun is gone
		// after another 1.02 s.
		Engine.Run(0.98f, dt);
		Assert.Equal(0.5f, sol.transform.Find("Luz").light.intensity, 1);
		Engine.Run(1.02f, dt);
		Assert.True(sol == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SolMapaScoresOnTheMapOnlyAndAtomizesItsParts()
	{
		var main = Scene.New();
		Sol sol = NewSol("SolMapa");
		GameObject circulo = sol.circulo;
		Engine.Frame(dt);
		// Calling Coger directly skips the trigger. The map sun keeps its name, scores only on the
		// map panel, and hides both parts at once.
		sol.Coger();
		Assert.Equal("SolMapa", sol.name);
		Assert.Equal(new[] { "SolMapa" }, main.solesCogidos);
		Assert.Equal(1000, Score("ScoreSolMapa"));
		// The sum is 0 only if the level score and the plain panel stay untouched.
		Assert.Equal(0, Score("ScoreSol") + main.puntos);
		Assert.False(circulo.GetComponent<Renderer>().enabled);
		Assert.False(sol.rayitas.GetComponent<Renderer>().enabled);
		Engine.Frame(dt);
		Assert.True(circulo == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SolCirculoTurnsAndSolRayitasSwing()
	{
		Scene.New();
		var circulo = Scene.Add<SolCirculo>("Circulo");
		var mapa = Scene.Add<SolCirculo>("CirculoMapa", c => c.mapa = true);
		mapa.transform.rotation = Quaternion.Euler(0, 0, 90);
		var rayitas = Scene.Add<SolRayitas>("Rayitas", r => r.gameObject.AddComponent<SkinnedMeshRenderer>());
		var shapes = rayitas.GetComponent<SkinnedMeshRenderer>();
		// 1.26 s at 60° a second gives 75.6°. The plain circle turns about world x, and the map
		// circle turns about its own y after its 90° z tilt, hence Euler times AngleAxis.
		Engine.Run(1.26f, dt);
		Assert.True(Quaternion.Angle(Quaternion.AngleAxis(-75.6f, Vector3.right), circulo.transform.rotation) < 0.1f);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 90) * Quaternion.AngleAxis(-75.6f, Vector3.up), mapa.transform.rotation) < 0.1f);
		// The two blend weights are checked to one decimal, once after 1.26 s and again one second
		// later.
		Assert.Equal(76f, shapes.GetBlendShapeWeight(0), 1);
		Assert.Equal(24f, shapes.GetBlendShapeWeight(1), 1);
		Engine.Run(1f, dt);
		Assert.Equal(22f, shapes.GetBlendShapeWeight(0), 1);
		Assert.Equal(78f, shapes.GetBlendShapeWeight(1), 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PointsRiseFadeAndGoAtFrame200()
	{
		Scene.New();
		Scene.Add<Fade>("Fade");
		var points = Scene.Add<Points>("Points", p => { p.gameObject.AddComponent<TextMesh>(); p.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Text")) { color = Color.white }; });
		points.SetPoints(250);
		Assert.Equal("250", points.GetComponent<TextMesh>().text);
		// Frame counts: 49 frames leave alpha at 1. Frame 50 puts y at 0.5 and alpha at 0.98, and
		// 50 more frames bring alpha to 0. After 199 frames in all the points are still there, and
		// frame 200 removes them.
		Engine.Run(49 * dt, dt);
		Assert.Equal(1f, points.renderer.sharedMaterial.color.a);
		Engine.Frame(dt);
		Assert.Equal(0.5f, points.transform.position.y, 3);
		Assert.Equal(0.98f, points.renderer.sharedMaterial.color.a, 3);
		Engine.Run(1f, dt);
		Assert.Equal(0f, points.renderer.sharedMaterial.color.a);
		Engine.Run(99 * dt, dt);
		Assert.True(points != null);
		Engine.Frame(dt);
		Assert.True(points == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InterrogacionRisesFadesAndGoes()
	{
		Scene.New();
		// Both materials are expected to fade together.
		var mark = Scene.Add<Interrogacion>("Interrogacion", i => i.gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("rojo")) { color = Color.red }, new Material(Shader.Find("negro")) });
		Engine.Run(1f, dt);
		// sin(0.98) and cos(0.98) after 50 frames mean the clock lags one frame (49 × 0.02). On
		// that clock the mark lives at 1.54 and is gone at 1.58, which brackets π/2 ≈ 1.571, where
		// the cosine reaches 0.
		Assert.Equal(Mathf.Sin(0.98f), mark.transform.position.y, 3);
		foreach (Material m in mark.renderer.sharedMaterials) Assert.Equal(Mathf.Cos(0.98f), m.color.a, 3);
		Engine.Run(0.56f, dt);
		Assert.True(mark != null);
		Engine.Run(0.04f, dt);
		Assert.True(mark == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelNumberShowsTheLevelEveryFrame()
	{
		var main = Scene.New();
		main.level = 3;
		var label = Scene.Add<LevelNumber>("LevelNumber", l => l.gameObject.AddComponent<GUIText>());
		// The text follows main.level from frame to frame, so changing the level between frames
		// changes the label.
		Engine.Frame(dt);
		Assert.Equal("Level 3", label.guiText.text);
		main.level = 4;
		Engine.Frame(dt);
		Assert.Equal("Level 4", label.guiText.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FramesPerSecondShowsTheMeanRateOrDisablesItself()
	{
		Scene.New();
		var fps = Scene.Add<FramesPerSecond>("FPS", f => f.gameObject.AddComponent<GUIText>());
		var bare = Scene.Add<FramesPerSecond>("Bare");
		// 30 frames of 1/60 s read "60.00", with two decimals. Bare has no GUIText and is expected
		// to disable itself without logging an error.
		Engine.Run(0.5f, 1 / 60f);
		Assert.Equal("60.00", fps.guiText.text);
		Assert.False(bare.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SelectionSphereSelectsItsCharacterOnAHitOnly()
	{
		var main = Scene.New();
		var rabbit = new GameObject("Rabbit");
		// The third argument parents the sphere to the rabbit, and the selection is expected to be
		// the rabbit, not the sphere.
		Scene.Add<SelectionSphere>("Sphere", s => s.gameObject.AddComponent<BoxCollider>(), rabbit.transform);
		rabbit.transform.position = new Vector3(2, 1, 10);
		Engine.Frame(dt);
		// A click at screen (10,10) hits nothing, so nothing is selected.
		Input.mousePosition = new Vector3(10, 10, 0);
		Input.PressMouseButton(0);
		Engine.Frame(dt);
		Assert.True(main.selectedCharacter == null);
		// The next click is aimed at the rabbit through the main camera. It is ignored on
		// IPhonePlayer, while on LinuxPlayer it selects the rabbit and sets the follow target.
		Input.mousePosition = main.camera.WorldToScreenPoint(rabbit.transform.position);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Input.PressMouseButton(0);
		Engine.Frame(dt);
		Assert.True(main.selectedCharacter == null);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.PressMouseButton(0);
		Engine.Frame(dt);
		Assert.Same(rabbit, main.selectedCharacter);
		Assert.Same(rabbit.transform, main.GetComponent<SmoothFollow2D>().target);
		Assert.Empty(Engine.Errors);
	}

	static GameObject Box(string name, Vector3 p) { var go = new GameObject(name); go.AddComponent<BoxCollider>(); go.transform.position = p; return go; }

	/// <summary>
	/// Only xyz of the material's _ObjPos vector are returned; w is dropped.
	/// </summary>
	static Vector3 Hole(HoleFollowTarget h, int i) { Vector4 v = h.renderer.sharedMaterials[i].GetVector("_ObjPos"); return new Vector3(v.x, v.y, v.z); }

	static HoleFollowTarget NewHole(IslaBombaScript main)
	{
		// Two bombs and one rabbit at z = 10, and six materials so that slots 3 to 5 exist.
		main.bombas = new[] { Box("Bomba1", new Vector3(2, 1, 10)), Box("Bomba2", new Vector3(-2, 0, 10)) };
		main.rabbits = new[] { Box("Rabbit", new Vector3(0, 2, 10)) };
		var mats = new Material[6];
		for (int i = 0; i < 6; i++) mats[i] = new Material(Shader.Find("hole"));
		return Scene.Add<HoleFollowTarget>("Agua", h => h.gameObject.AddComponent<MeshRenderer>().sharedMaterials = mats);
	}

	[Fact]
	public void HoleFollowsTheChosenBomb()
	{
		var main = Scene.New();
		var hole = NewHole(main);
		hole.ChangeBomba1();
		Engine.Frame(dt);
		// The hole is expected at 0.95 times the bomb's position: (2,1,10) gives (1.9,0.95,9.5).
		Assert.True(Scene.Near(new Vector3(1.9f, 0.95f, 9.5f), Hole(hole, 3)));
		Assert.Equal(0.015f, hole.renderer.sharedMaterials[3].GetFloat("_Radius"));
		hole.ChangeBomba2();
		Engine.Frame(dt);
		// ChangeNull leaves the hole on the last chosen bomb: 0.95 × (-2,0,10).
		hole.ChangeNull();
		Engine.Frame(dt);
		Assert.True(Scene.Near(new Vector3(-1.9f, 0f, 9.5f), Hole(hole, 3)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HoleOnLevels20And22()
	{
		var main = Scene.New();
		main.level = 22;
		var hole = NewHole(main);
		hole.ChangeBomba2();
		Engine.Frame(dt);
		// On level 22, slot 3 is zeroed and slots 4 and 5 both sit on bomb 2.
		Assert.Equal(Vector3.zero, Hole(hole, 3));
		Assert.Equal(Hole(hole, 4), Hole(hole, 5));
		Assert.True(Scene.Near(new Vector3(-1.9f, 0f, 9.5f), Hole(hole, 4)));
		// On level 20, slot 3 is first expected on the rabbit (0.95 × (0,2,10)). It then follows
		// bomb 1 to (1.9,1.9,9.5), and once victoria is set, later moves are ignored.
		main.level = 20;
		Engine.Frame(dt);
		Assert.True(Scene.Near(new Vector3(0f, 1.9f, 9.5f), Hole(hole, 3)));
		main.bombas[0].transform.position = new Vector3(2, 2, 10);
		Engine.Frame(dt);
		Assert.True(Scene.Near(new Vector3(1.9f, 1.9f, 9.5f), Hole(hole, 3)));
		main.victoria = true;
		main.bombas[0].transform.position = new Vector3(2, 3, 10);
		Engine.Frame(dt);
		Assert.True(Scene.Near(new Vector3(1.9f, 1.9f, 9.5f), Hole(hole, 3)));
		Assert.Empty(Engine.Errors);
	}

	static GameObject[] Hints(IslaBombaScript main, RuntimePlatform platform, bool pad)
	{
		Application.platform = platform;
		main.mogaConnected = pad;
		var hints = new GameObject[3];
		// One HideOrNot is made per value 0, 1 and 2 of TipoController, named after the value.
		// Platform and pad are set before the single frame in which each hint decides whether to
		// go.
		for (int i = 0; i < 3; i++) { var t = (TipoController)i; hints[i] = Scene.Add<HideOrNot>(t.ToString(), h => h.tipoControl = t).gameObject; }
		Engine.Frame(dt);
		return hints;
	}

	[Fact]
	public void HideOrNotKeepsOnlyTheKeyboardHintOnADesktopWithoutPad()
	{
		var main = Scene.New();
		var hints = Hints(main, RuntimePlatform.LinuxPlayer, false);
		// Connecting a pad after that frame does not bring back hints already destroyed.
		main.mogaConnected = true;
		Engine.Frame(dt);
		Assert.True(hints[0] != null);
		Assert.True(hints[1] == null);
		Assert.True(hints[2] == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HideOrNotOnIPhoneAndWithAPad()
	{
		var main = Scene.New();
		var hints = Hints(main, RuntimePlatform.IPhonePlayer, false);
		// Each hint maps to true if it was destroyed. On iPhone only hint 0 goes. A fresh scene on
		// Windows with a pad loses hints 0 and 2.
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(hints, h => h == null));
		hints = Hints(Scene.New(), RuntimePlatform.WindowsPlayer, true);
		Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(hints, h => h == null));
		Assert.Empty(Engine.Errors);
	}

	static bool RapidaKept(IslaBombaScript main)
	{
		// Each call adds a new CheckRapida and gives it one frame. Earlier ones stay in the scene,
		// but only the new one is checked.
		var go = Scene.Add<CheckRapida>("Rapida").gameObject;
		Engine.Frame(dt);
		return go != null;
	}

	[Fact]
	public void CheckRapidaGoesUnlessRapidaOrFair()
	{
		var main = Scene.New();
		// Expected order: gone by default, kept with rapida 1, kept in the fair version, and gone
		// again once fullVersion is set, even with the fair flag still on.
		Assert.False(RapidaKept(main));
		main.rapida = 1;
		Assert.True(RapidaKept(main));
		main.rapida = 0; main.versionFeria = true;
		Assert.True(RapidaKept(main));
		main.fullVersion = true;
		Assert.False(RapidaKept(main));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MouseOverSetsTheCursorInFullScreenAndClearsItOnLinux()
	{
		Scene.New();
		var texture = new Texture2D(32, 32);
		Application.platform = RuntimePlatform.WindowsPlayer;
		// In a window on Windows no cursor is set. Full screen sets texture, hot spot and mode,
		// and Linux clears the cursor even with fullScreen still true.
		Scene.Add<MouseOver>("Cursor", m => { m.cursorTexture = texture; m.hotSpot = new Vector2(3, 4); m.cursorMode = CursorMode.ForceSoftware; });
		Engine.Frame(dt);
		Assert.True(Cursor.texture == null);
		Screen.fullScreen = true;
		Scene.Add<MouseOver>("Cursor", m => { m.cursorTexture = texture; m.hotSpot = new Vector2(3, 4); m.cursorMode = CursorMode.ForceSoftware; });
		Engine.Frame(dt);
		Assert.Same(texture, Cursor.texture);
		Assert.Equal(new Vector2(3, 4), Cursor.hotSpot);
		Assert.Equal(CursorMode.ForceSoftware, Cursor.mode);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Scene.Add<MouseOver>("Cursor", m => m.cursorTexture = texture);
		Engine.Frame(dt);
		Assert.True(Cursor.texture == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KillParticlesPlaysItsExplosionFollowsPauseAndDies()
	{
		var main = Scene.New();
		main.bombasRestantes = 4;
		PlayerPrefs.SetFloat("FXVolume", 50);
		var pause = Scene.Add<PauseController>("Pause Controller");
		// Each explosion dies after 2 s and has an authored volume of 0.8.
		System.Func<string, KillParticles> explosion = n => Scene.Add<KillParticles>(n, k => { k.timeToDie = 2; var a = k.gameObject.AddComponent<AudioSource>(); a.clip = new AudioClip { name = "boom" }; a.volume = 0.8f; });
		var kill = explosion("Explosion1");
		var killed = Scene.Add<KillParticles>("Humo", k => k.timeToDie = 9);
		// The private paused field is read by reflection, so renaming it breaks this test with a
		// null FieldInfo.
		FieldInfo paused = typeof(KillParticles).GetField("paused", BindingFlags.NonPublic | BindingFlags.Instance);
		Engine.Frame(dt);
		// With 4 bombs left the sound is expected at 0.1, a quarter of the last bomb's 0.4.
		Assert.Equal(0.1f, Assert.Single(kill.audio.played).Value, 4);
		main.bombasRestantes = 0;
		var ultima = explosion("Explosion2");
		Engine.Frame(dt);
		Assert.Equal(0.4f, Assert.Single(ultima.audio.played).Value, 4); // the last bomb keeps 0.8, then FX 50
		pause.activatePause = true;
		Engine.Frame(dt);
		Assert.True((bool)paused.GetValue(kill));
		pause.activatePause = false;
		// Kill removes Humo within one frame, despite its 9 s timeToDie.
		killed.Kill();
		Engine.Frame(dt);
		Assert.False((bool)paused.GetValue(kill));
		Assert.True(killed == null);
		// After 99 frames in all (1.98 s, the paused frame included) the explosion is still there,
		// and after 102 frames it is gone.
		Engine.Run(95 * dt, dt);
		Assert.True(kill != null);
		Engine.Run(3 * dt, dt);
		Assert.True(kill == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AudioControlScalesTheAuthoredVolumeByTheFXPreference()
	{
		Scene.New();
		PlayerPrefs.SetFloat("FXVolume", 50);
		Scene.Add<Preferences>("Preferences");
		var control = Scene.Add<AudioControl>("Musica", a => a.gameObject.AddComponent<AudioSource>().volume = 0.8f);
		// The volume is already 0.4 before any frame: 0.8 × 50 / 100. Setting the preference to 25
		// later gives 0.2.
		Assert.Equal(0.4f, control.audio.volume, 4);
		Engine.Run(0.1f, dt);
		Assert.Equal(0.4f, control.audio.volume, 4);
		PlayerPrefs.SetFloat("FXVolume", 25);
		Engine.Run(0.1f, dt);
		Assert.Equal(0.2f, control.audio.volume, 4);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MyTerrainStillsTheGrassWhilePaused()
	{
		Scene.New();
		var pause = Scene.Add<PauseController>("Pause Controller");
		var terrain = Scene.Add<MyTerrain>("Terrain", t => t.gameObject.AddComponent<Terrain>()).GetComponent<Terrain>();
		// The strength is set to 1 but expected at 0.5 after a running frame, 0 while paused, and
		// 0.5 again after unpausing.
		terrain.terrainData.wavingGrassStrength = 1f;
		Engine.Frame(dt);
		Assert.Equal(0.5f, terrain.terrainData.wavingGrassStrength);
		pause.activatePause = true;
		Engine.Frame(dt);
		Assert.Equal(0f, terrain.terrainData.wavingGrassStrength);
		pause.activatePause = false;
		Engine.Frame(dt);
		Assert.Equal(0.5f, terrain.terrainData.wavingGrassStrength);
		Assert.Empty(Engine.Errors);
	}
}
