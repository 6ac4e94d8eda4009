/*
 * Exercises the level machinery through a simulated engine: buttons that send messages to
 * listeners, listeners that move, turn or animate in Manual, Incremental and Animacion modes, the
 * SubiBaja press with its Aplastador parts, ResetPuente, Joints and the camera hand-off. Each test
 * starts a fresh scene with Scene.New and configures components inside Scene.Add callbacks, so
 * fields are set before Awake. It then drives time with Engine.Frame or Engine.Run and checks
 * positions, rotations, played clips and received messages. Probe records each message it gets by
 * name, and every test ends by requiring Engine.Errors to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MachinesTests
{
	/// <summary>Records the machine messages it receives.</summary>
	public class Probe : MonoBehaviour
	{
		/// <summary>
		/// Messages are appended in arrival order, so tests can assert both which messages came and
		/// how often.
		/// </summary>
		public List<string> got = new List<string>();
		public void Activar(GameObject b) { got.Add("Activar " + b.name); }
		public void Activar2(GameObject b) { got.Add("Activar2 " + b.name); }
		public void Desactivar() { got.Add("Desactivar"); }
		public void Aplastar() { got.Add("Aplastar"); }
		public void SepararJointObjects() { got.Add("Separar"); }
		public void Reset() { got.Add("Reset"); }
	}

	/// <summary>
	/// The clip name is the only identity tests need, because played clips are compared by
	/// reference or read back by name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// audio.played holds one (clip, volume) pair per play, so this counts the plays of one clip,
	/// for example 1 after a single arrival sound.
	/// </summary>
	static int Played(Component c, AudioClip clip) { return c.audio.played.Count(p => p.Key == clip); }
	/// <summary>
	/// Defaults are a Manual listener with posicion2 at (0, 3, 0) and both speeds at 2. setUp runs
	/// after the defaults, so a test can override any of them, and it runs inside the Scene.Add
	/// callback, before Awake.
	/// </summary>
	static Listener Manual(System.Action<Listener> setUp)
	{
		return Scene.Add<Listener>("Puerta", l => {
			l.tipo = TipoMovimiento.Manual;
			l.posicion2 = new Vector3(0, 3, 0);
			l.velocidad1 = l.velocidad2 = 2f;
			if (setUp != null) setUp(l);
		});
	}
	static Listener Incremental(GameObject boton, float grados)
	{
		// The delta is set on X only, so the rotation tests below can read the whole turn as one
		// angle about the X axis.
		return Scene.Add<Listener>("Rueda", l => { l.tipo = TipoMovimiento.Incremental; l.boton = boton; l.deltaRotacion = new Vector3(grados, 0, 0); l.velocidad1 = 5f; });
	}
	/// <summary>
	/// The angle is unsigned and measured from identity, so it reports how far the part has turned
	/// but not in which direction.
	/// </summary>
	static float Turned(Listener l) { return Quaternion.Angle(Quaternion.identity, l.transform.rotation); }

	[Fact]
	public void PressingTheButtonBringsItsManualListenerToPosicion2()
	{
		var isla = Scene.New();
		var listener = Manual(null);
		var button = Scene.Add<Button>("Boton", b => { b.listeners = 1; b.listener1 = listener.gameObject; });
		Engine.Frame(0.02f);
		// The press reaches the listener through listener1, and the listener then has 4 s at speed
		// 2 to cover the 3 units to posicion2.
		button.Pulsar();
		Engine.Run(4f, 0.02f);
		Assert.True(Scene.Near(new Vector3(0, 3, 0), listener.transform.position));
		// After ResetLevel, 0.2 s is enough for the listener to be back at the origin and for the
		// button to be back at rest.
		isla.ResetLevel();
		Engine.Run(0.2f, 0.02f);
		Assert.True(listener.transform.position == Vector3.zero && Scene.Near(Vector3.zero, button.transform.localPosition));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ButtonSlidesInTellsItsCountedSlotsOnceAndSlidesBack()
	{
		Scene.New();
		// C sits in listener3, but listeners is 2, so only A and B should ever hear from the
		// button.
		var p = new[] { Scene.Add<Probe>("A"), Scene.Add<Probe>("B"), Scene.Add<Probe>("C") };
		var button = Scene.Add<Button>("Boton", b => {
			b.transform.localPosition = new Vector3(1, 2, 3);
			b.listeners = 2; b.listener1 = p[0].gameObject; b.listener2 = p[1].gameObject; b.listener3 = p[2].gameObject;
		});
		Engine.Frame(0.02f);
		button.Pulsar();
		button.Pulsar();
		Engine.Run(0.2f, 0.02f);
		// The button slides 0.48 inward on local z, from z 3 to 2.52, and slides back to z 3 after
		// NoPulsar.
		Assert.True(Scene.Near(new Vector3(1, 2, 2.52f), button.transform.localPosition));
		button.NoPulsar();
		Engine.Run(0.2f, 0.02f);
		Assert.True(Scene.Near(new Vector3(1, 2, 3), button.transform.localPosition));
		Assert.Equal(new[] { "Activar Boton", "Desactivar" }, p[0].got);
		Assert.Equal(p[0].got, p[1].got);
		Assert.Empty(p[2].got);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ManualListenerStepsThroughItsStatesTurnsAndWrapsToPosicion1()
	{
		Scene.New();
		var llegar = Clip("llegar");
		var l = Manual(m => {
			// With three states and repetirSecuencia, a third Activar wraps back to posicion1,
			// which is the start position (the origin).
			m.estados = 3; m.repetirSecuencia = true; m.sonidoLlegar2 = llegar;
			m.rotacion2 = new Vector3(0, 0, 90); m.posicion3 = new Vector3(4, 3, 0); m.velocidad3 = 2f;
		});
		Engine.Frame(0.02f);
		l.Activar(null);
		Engine.Run(6f, 0.02f);
		Assert.True(Scene.Near(new Vector3(0, 3, 0), l.transform.position));
		// posicion2 is reached together with rotacion2, a 90° turn about Z, and sonidoLlegar2
		// plays once on arrival.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 90), l.transform.rotation) < 1f);
		Assert.Equal(1, Played(l, llegar));
		l.Activar(null);
		Engine.Run(6f, 0.02f);
		Assert.True(Scene.Near(new Vector3(4, 3, 0), l.transform.position));
		l.Activar(null);
		Engine.Run(6f, 0.02f);
		Assert.True(Scene.Near(Vector3.zero, l.transform.position));
		Assert.True(Quaternion.Angle(Quaternion.identity, l.transform.rotation) < 1f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnimacionListenerPlaysEachClipWithItsSoundAndWraps()
	{
		Scene.New();
		AnimationClip a1 = new AnimationClip { name = "abrir" }, a2 = new AnimationClip { name = "cerrar" };
		AudioClip s1 = Clip("s1"), s2 = Clip("s2");
		var l = Scene.Add<Listener>("Compuerta", m => {
			m.tipo = TipoMovimiento.Animacion; m.repetirSecuencia = true;
			m.animacion1 = a1; m.animacion2 = a2; m.sonido1 = s1; m.sonido2 = s2;
		});
		PlayerPrefs.SetFloat("FXVolume", 40f);
		Engine.Frame(0.02f);
		l.Activar(null);
		Engine.Run(0.5f, 0.02f);
		Assert.True(l.animation.IsPlaying("abrir"));
		l.Activar(null);
		// A second Activar switches to the second clip at once, without waiting for frames, and
		// stops the first.
		Assert.True(l.animation.IsPlaying("cerrar") && !l.animation.IsPlaying("abrir"));
		l.Activar(null);
		Assert.True(l.animation.IsPlaying("abrir"));
		// The sounds follow the clips, and with repetirSecuencia the third Activar goes back to
		// clip 1 and sound 1.
		Assert.Equal(new[] { s1, s2, s1 }, l.audio.played.Select(p => p.Key));
		Assert.All(l.audio.played, p => Assert.Equal(0.4f, p.Value, 3));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IncrementalListenerTurnsExactlyItsDeltaAboutNegativeX()
	{
		Scene.New();
		var boton = new GameObject("Manivela");
		var l = Incremental(boton, 90f);
		AudioClip giro = Clip("giro"), llegar = Clip("llegar");
		l.sonido1 = giro; l.sonidoBucle1 = true; l.sonidoLlegar2 = llegar;
		Engine.Frame(0.02f);
		// The listener only turns for its own boton, so it is passed the same object the listener
		// was built with.
		l.Activar(boton);
		Engine.Run(2f, 0.02f);
		// After 2 s a 90° delta is about 40° done, so the turn is still in progress while the
		// looping sound plays.
		Assert.InRange(Turned(l), 39f, 41f);
		Assert.True(l.audio.isPlaying && l.audio.loop);
		Engine.Run(3f, 0.02f);
		// The delta of +90 on X is applied as a turn to -90 about X, and it ends within 0.01° of
		// that.
		Assert.True(Quaternion.Angle(Quaternion.Euler(-90, 0, 0), l.transform.rotation) < 0.01f);
		// The loop stops on arrival and the arrival clip follows, so the clip history is exactly
		// turning then arriving.
		Assert.True(!l.audio.isPlaying && l.audio.played.Select(p => p.Key).SequenceEqual(new[] { giro, llegar }));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ActivarPointsTheCameraAtThePartThenBackAtTheCharacter()
	{
		var isla = Scene.New();
		isla.selectedCharacter = new GameObject("Conejo");
		var follow = isla.GetComponent<SmoothFollow2D>();
		var l = Manual(null);
		Engine.Frame(0.02f);
		l.Activar(null);
		// Activar hands the camera to the moving part at once, and after isla.delay it goes back
		// to the selected character.
		Assert.Equal(l.transform, follow.target);
		Engine.Run(isla.delay + 0.1f, 0.02f);
		Assert.Equal(isla.selectedCharacter.transform, follow.target);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SubiBajaGoesDownArmedNearTheEndHitsAndComesBack()
	{
		Scene.New();
		PlayerPrefs.SetFloat("FXVolume", 50f);
		var golpe = Clip("golpe");
		var polvo = Scene.Add<ParticleSystem>("Polvo");
		Aplastador ap1 = Scene.Add<Aplastador>("Aplastador1"), ap2 = Scene.Add<Aplastador>("Aplastador2");
		var s = Scene.Add<SubiBaja>("Prensa", m => {
			m.gameObject.AddComponent<MeshRenderer>();
			m.posicion1 = new Vector3(0, 5, 0); m.pausa1 = m.pausa2 = 1f; m.tiempo1 = m.tiempo2 = 2f;
			m.hit1 = true; m.soundHit = golpe; m.particulas = polvo; m.aplastador1 = ap1.gameObject; m.aplastador2 = ap2.gameObject;
		});
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(0, 5, 0), s.transform.position);
		while (Vector3.Distance(s.transform.position, Vector3.zero) > 0.1f && Time.time < 10f)
		{
			Engine.Frame(0.02f);
			// The first crusher must be armed on exactly the frames where the press is below y
			// 0.5, and never higher up.
			Assert.Equal(s.transform.position.y < 0.5f, ap1.aplastante);
		}
		Assert.InRange(Time.time, 2.8f, 3.2f);
		Engine.Frame(0.02f);
		// The hit plays once at FXVolume 50 / 100 = 0.5, and the dust particles are spawned as a
		// clone named Polvo(Clone).
		Assert.Equal(new[] { new KeyValuePair<AudioClip, float>(golpe, 0.5f) }, s.audio.played);
		Assert.NotNull(GameObject.Find("Polvo(Clone)"));
		// The way back is pausa2 plus tiempo2, also 3 s, so after 3.1 s the press is at posicion1
		// and the second crusher is disarmed.
		Engine.Run(3.1f, 0.02f);
		Assert.True(Vector3.Distance(s.transform.position, s.posicion1) <= 0.1f);
		Assert.False(ap2.aplastante);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ResetPuenteSeparatesTheBridgeOnceUntilTheLevelResets()
	{
		var isla = Scene.New();
		PlayerPrefs.SetFloat("FXVolume", 70f);
		var puente = Scene.Add<Probe>("PuenteStart");
		var rp = Scene.Add<ResetPuente>("Palanca", r => {
			r.gameObject.AddComponent<AudioSource>().clip = Clip("crack");
			r.puenteStart = puente.gameObject; r.transform.localPosition = new Vector3(3, 1, 0);
		});
		var button = Scene.Add<Button>("Boton", b => { b.listeners = 1; b.listener1 = rp.gameObject; });
		var doble = Scene.Add<Probe>("Doble", p => { p.gameObject.AddComponent<GiroCamara>(); p.gameObject.AddComponent<GiroCamara>(); });
		isla.AddResetableGameObject(doble.gameObject);
		Engine.Frame(0.02f);
		button.Pulsar();
		// Pressing moves the lever far off to x -100 and sets its volume to 70 / 100 = 0.7.
		Assert.Equal(-100f, rp.transform.position.x);
		Assert.Equal(0.7f, rp.audio.volume, 3);
		button.NoPulsar();
		// A second press before any level reset must not separate the bridge again; only one
		// Separar is expected.
		button.Pulsar();
		Assert.Equal(new[] { "Separar" }, puente.got);
		isla.ResetLevel();
		// ResetLevel puts the lever back at its configured local position, which makes it ready to
		// fire again.
		Assert.Equal(new Vector3(3, 1, 0), rp.transform.localPosition);
		Assert.Equal(new[] { "Reset" }, doble.got);
		button.NoPulsar();
		button.Pulsar();
		// After the reset, the press separates the bridge and plays the crack a second time.
		Assert.Equal(2, puente.got.Count);
		Assert.Equal(2, rp.audio.played.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void JointsIgnoreAPlayerOrBombaAfterFirstContactOnly()
	{
		Scene.New();
		var joint = Scene.Add<Joints>("Tabla", j => j.gameObject.AddComponent<BoxCollider>());
		var cols = new[] { "Player", "Bomba", "Caja" }.Select(t => Scene.Add<BoxCollider>(t, c => c.gameObject.tag = t)).ToArray();
		Assert.False(Physics.GetIgnoreCollision(cols[0], joint.collider));
		// Contacts are delivered in the order Player, Bomba, Caja, each through a hand-made
		// Collision.
		foreach (var c in cols) joint.SendMessage("OnCollisionEnter", new Collision(c));
		// Only the Player and Bomba tags make the joint ignore further collisions with that
		// collider; other tags are left alone.
		Assert.Equal(new[] { true, true, false }, cols.Select(c => Physics.GetIgnoreCollision(c, joint.collider)));
		Assert.Empty(Engine.Errors);
	}

	// Rules the jobs rest on: branches and their faults.

	[Fact]
	public void ButtonVariantsEspecial19MisterioAndReset()
	{
		var isla = Scene.New();
		PlayerPrefs.SetFloat("FXVolume", 30f);
		var misterios = Scene.Add<Misterio>("Misterios");
		var p = Scene.Add<Probe>("Puerta");
		var b19 = Scene.Add<Button>("B19", b => { b.especial19 = true; b.listeners = 1; b.listener1 = p.gameObject; });
		var bm = Scene.Add<Button>("Interrogante", b => { b.misterio = true; b.gameObject.AddComponent<AudioSource>().clip = Clip("m"); b.listeners = 1; b.listener1 = p.gameObject; });
		Engine.Frame(0.01f);
		// especial19 sends Activar2 instead of Activar, and misterio marks the first mystery,
		// plays its clip at 30 / 100 = 0.3, and slides 0.48 in.
		b19.Pulsar();
		bm.Pulsar();
		bm.NoPulsar();
		Engine.Run(0.2f, 0.01f);
		Assert.True(misterios.misterios[0]);
		Assert.Equal(0.3f, bm.audio.played.Single().Value, 3);
		Assert.Equal(-0.48f, bm.transform.localPosition.z, 3);
		isla.ResetLevel();
		Engine.Run(0.05f, 0.01f);
		Assert.True(Scene.Near(Vector3.zero, b19.transform.localPosition));
		Assert.Equal(new[] { "Activar2 B19", "Activar Interrogante" }, p.got);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ManualListenerStaysAtTheEndReturnsAtVelocidadVolverAndResets()
	{
		var isla = Scene.New();
		Quaternion r1 = Quaternion.Euler(0, 0, 10), r2 = Quaternion.Euler(0, 0, 100);
		var llegar = Clip("llegar");
		var l = Manual(m => {
			m.posicion2 = Vector3.zero; m.rotacion1 = new Vector3(0, 0, 10); m.rotacion2 = new Vector3(0, 0, 100);
			m.volver = true; m.velocidadVolver = 10f; m.transform.rotation = Quaternion.Euler(0, 0, 10);
			m.sonidoVolver = Clip("volver"); m.sonidoVolverBucle = true; m.sonidoLlegar2 = llegar;
			m.sonido2 = Clip("mover"); m.sonidoBucle2 = true;
		});
		Engine.Frame(0.02f);
		l.Activar(null);
		Engine.Run(6f, 0.02f);
		l.Activar(null);
		Engine.Run(1f, 0.02f);
		Assert.True(Quaternion.Angle(r2, l.transform.rotation) < 1f);
		l.Desactivar();
		Engine.Frame(0.02f);
		// One frame after Desactivar the part is still more than 80° from rotacion1, so the return
		// runs over time rather than snapping.
		Assert.True(Quaternion.Angle(r1, l.transform.rotation) > 80f);
		Engine.Run(6f, 0.02f);
		Assert.True(Quaternion.Angle(r1, l.transform.rotation) < 1f);
		Assert.True(!l.audio.isPlaying && l.audio.played.Last().Key == llegar);
		l.Activar(null);
		Engine.Run(0.5f, 0.02f);
		isla.ResetLevel();
		// ResetLevel stops the looping sound immediately, before any further frame runs.
		Assert.False(l.audio.isPlaying);
		Engine.Run(0.5f, 0.02f);
		Assert.True(Quaternion.Angle(r1, l.transform.rotation) < 0.01f && l.transform.position == Vector3.zero);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnimacionListenerResetHoldsTheFirstFrameAndDesactivarPlaysVolver()
	{
		var isla = Scene.New();
		var volver = Clip("volver");
		var l = Scene.Add<Listener>("Compuerta", m => {
			m.tipo = TipoMovimiento.Animacion; m.volver = true; m.sonidoVolver = volver;
			m.animacion1 = new AnimationClip { name = "abrir" }; m.animacion2 = new AnimationClip { name = "girar" }; m.animacionVolver = new AnimationClip { name = "cerrar" };
		});
		Engine.Frame(0.02f);
		l.Activar(null);
		l.Activar(null);
		Engine.Run(0.5f, 0.02f);
		isla.ResetLevel();
		Engine.Run(0.5f, 0.02f);
		AnimationState abrir = l.animation["abrir"];
		// After a reset the animation is stopped on the first clip at time 0, and the next Activar
		// plays it from that frame.
		Assert.True(!l.animation.isPlaying && abrir.time == 0 && l.animation.clip == abrir.clip);
		l.Activar(null);
		Engine.Run(0.5f, 0.02f);
		Assert.Equal(0.5f, abrir.time, 2);
		l.Desactivar();
		// With volver set, Desactivar plays animacionVolver and sonidoVolver.
		Assert.True(l.animation.IsPlaying("cerrar"));
		Assert.Equal(volver, l.audio.played.Last().Key);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IncrementalListenerStopsForAnotherButtonTurnsBigDeltasFasterAndResets()
	{
		var isla = Scene.New();
		var boton = new GameObject("Manivela");
		var l = Incremental(boton, 180f);
		Engine.Frame(0.02f);
		l.Activar(boton);
		Engine.Run(1f, 0.02f);
		// An Activar from a different object stops the turn where it is, about 40° here after 1 s
		// of a 180° delta.
		l.Activar(new GameObject("Otro"));
		Engine.Run(1f, 0.02f);
		Assert.InRange(Turned(l), 39f, 41f);
		Assert.Equal(Turned(l), l.signedAngle(Quaternion.identity, l.transform.rotation), 2);
		Assert.Equal(Turned(l), l.unsignedAngle(l.transform.rotation, Quaternion.identity), 2);
		// The signed angle counts a turn about negative X as positive and leaves out the Z part,
		// so Euler(-30, 0, 45) reads 30.
		Assert.Equal(30f, l.signedAngle(Quaternion.identity, Quaternion.Euler(-30, 0, 45)), 2);
		// -200° about X is the same as +160°, which this measure gives as -160.
		Assert.Equal(-160f, l.signedAngle(Quaternion.identity, Quaternion.Euler(-200, 0, 0)), 2);
		isla.ResetLevel();
		Engine.Run(1f, 0.02f);
		Assert.Equal(0f, Turned(l));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CameraZoomsOutOnLevel17And19OnlyAndVictoryStopsTheParts()
	{
		var isla = Scene.New();
		isla.selectedCharacter = new GameObject("Conejo");
		isla.otroZoomOut = new Vector3(1, 1, -40); isla.otroZoomOut2 = new Vector3(2, 2, -50);
		var follow = isla.GetComponent<SmoothFollow2D>();
		var z = new Vector3(0, 10, -30);
		var l = Manual(m => { m.zoomOut = true; m.zoomOutPosition = z; m.volver = true; });
		Engine.Frame(0.02f);
		l.Activar(null);
		// zoomOut moves the camera to zoomOutPosition and clears the follow target. Desactivar
		// outside level 17 just restores the character.
		Assert.True(isla.transform.position == z && follow.target == null);
		l.Desactivar();
		Assert.Equal(isla.selectedCharacter.transform, follow.target);
		isla.level = 17;
		isla.transform.position = Vector3.zero;
		// On level 17, Desactivar zooms out again and hands back to the character only after
		// isla.delay.
		l.Desactivar();
		Assert.True(isla.transform.position == z && follow.target == null);
		Engine.Run(isla.delay + 0.1f, 0.02f);
		Assert.Equal(isla.selectedCharacter.transform, follow.target);
		// Level 19 with two players uses otroZoomOut for Activar and otroZoomOut2 for Activar2
		// instead of the listener's own position.
		isla.level = 19; isla.numeroJugadores = 2;
		var l19 = Manual(null);
		l19.Activar(null);
		Assert.Equal(isla.otroZoomOut, isla.transform.position);
		l19.Activar2(null);
		Assert.Equal(isla.otroZoomOut2, isla.transform.position);
		// After Victoria, the listener activated before stays at the origin through the next 2 s.
		isla.Victoria();
		Engine.Run(2f, 0.02f);
		Assert.Equal(Vector3.zero, l19.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SubiBajaWithButtonStopsMidPathResetWaitsForItAgainAndAplastadorCrushesOnlyArmed()
	{
		var isla = Scene.New();
		var s = Scene.Add<SubiBaja>("Prensa", m => { m.posicion1 = new Vector3(0, 5, 0); m.pausa1 = m.pausa2 = 0.5f; m.tiempo1 = m.tiempo2 = 2f; m.conButton = true; });
		// With conButton the press does not cycle on its own; it stays at y 5 until Activar.
		Engine.Run(2f, 0.02f);
		Assert.Equal(5f, s.transform.position.y);
		s.Activar();
		Engine.Run(1f, 0.02f);
		// Desactivar freezes the press midway, and it stays at that height through the next
		// second.
		s.Desactivar();
		float y = s.transform.position.y;
		Engine.Run(1f, 0.02f);
		Assert.InRange(y, 2f, 3f);
		Assert.Equal(y, s.transform.position.y);
		s.Activar();
		Engine.Run(0.5f, 0.02f);
		Assert.True(s.transform.position.y < 2f);
		isla.ResetLevel();
		Engine.Run(0.6f, 0.02f);
		Assert.True(s.transform.position.y < 2f); // the reset button is up: it waits for it again
		s.Activar();
		Engine.Frame(0.02f);
		// One frame after the next Activar, the press is back near y 5 instead of resuming from
		// where it had stopped.
		Assert.InRange(s.transform.position.y, 4.7f, 5f);
		var ap = Scene.Add<Aplastador>("Aplastador");
		var conejo = Scene.Add<Probe>("Conejo", p => p.gameObject.AddComponent<BoxCollider>());
		ap.SendMessage("OnTriggerEnter", conejo.collider);
		ap.aplastante = true;
		// The crusher only sends Aplastar to something entering its trigger while aplastante is
		// true, so only the second contact counts.
		ap.SendMessage("OnTriggerEnter", conejo.collider);
		Assert.Equal(new[] { "Aplastar" }, conejo.got);
		Assert.Empty(Engine.Errors);
	}
}
