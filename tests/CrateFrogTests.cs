using System;
using UnityEngine;
using Xunit;

public class CrateFrogTests
{
	/// <summary>
	/// Seconds per frame passed to Engine.Frame and Engine.Run; Time.Advance multiplies it by
	/// timeScale, which is 1 unless changed, to give deltaTime.
	/// </summary>
	const float dt = 0.02f;

	/// <summary>Stands for whatever receives the crate's "Aplastar" or the weight's "Grogui".</summary>
	class Receptor : MonoBehaviour
	{
		/// <summary>
		/// Per-object call counts. The two methods are private, so the counts rise only through
		/// calls made by name, such as SendMessage, and the asserts read them to see how many times
		/// each message arrived.
		/// </summary>
		public int aplastar, grogui;
		void Aplastar() { aplastar++; }
		void Grogui() { grogui++; }
	}

	static Caja NuevaCaja()
	{
		// Gives the crate the Rigidbody and AudioSource it uses, plus named clips, so the asserts
		// can tell the push sound from the landing sound in audio.played, whose entries pair a
		// clip (Key) with a volume (Value).
		return Scene.Add<Caja>("Caja", c => {
			c.gameObject.AddComponent<Rigidbody>();
			c.gameObject.AddComponent<AudioSource>();
			c.sonidoCaer = new AudioClip { name = "caer" };
			c.sonidoEmpujar = new AudioClip { name = "empujar" };
		});
	}

	static Frog NuevaRana(Action<Frog> setUp)
	{
		// Builds a complete frog: a jump clip on its AudioSource, idle and jump animations, day
		// and night materials, and a child RanaMesh whose renderer starts with a third material.
		// setUp runs last so each test can set the jump type, pauses and position over these
		// defaults.
		return Scene.Add<Frog>("Rana", f => {
			GameObject go = f.gameObject;
			go.AddComponent<Rigidbody>();
			go.AddComponent<AudioSource>().clip = f.sonidoSalto = new AudioClip { name = "salto" };
			f.animIdle = new AnimationClip { name = "idle" };
			f.animJump = new AnimationClip { name = "jump" };
			Animation anim = go.AddComponent<Animation>();
			anim.AddClip(f.animIdle, "idle");
			anim.AddClip(f.animJump, "jump");
			f.frogDayMat = new Material(Shader.Find("dia"));
			f.frogNightMat = new Material(Shader.Find("noche"));
			var mesh = new GameObject("RanaMesh");
			mesh.transform.parent = f.transform;
			// The frog starts on neither the day nor the night material, so when the first frame
			// shows frogDayMat, the frog's own code has put it there.
			mesh.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("rana")) };
			setUp(f);
		});
	}

	static Nenufar NuevoNenufar(string name, float z)
	{
		return Scene.Add<Nenufar>(name, n => { n.gameObject.AddComponent<Rigidbody>(); n.transform.position = new Vector3(0, 0, z); });
	}

	static Material Piel(Frog rana) { return rana.transform.Find("RanaMesh").renderer.sharedMaterial; }

	[Fact]
	public void CajaEmpujadaSuenaAplastaAlCaerYAlPosarseSuenaYHacePuff()
	{
		Scene.New();
		// The asserted push and landing volumes, 0.25 and 0.3, are taken with this setting in
		// place.
		PlayerPrefs.SetFloat("FXVolume", 50);
		Caja caja = NuevaCaja();
		// Layer 11 and a collider below the crate make this the object that is expected to get
		// Aplastar when the crate falls.
		var victima = Scene.Add<Receptor>("Victima", r => { r.gameObject.layer = 11; r.gameObject.AddComponent<BoxCollider>(); r.transform.position = new Vector3(0, -2, 0); });
		// One frame passes before Empujar so the crate's start-up runs before it is pushed.
		Engine.Frame(dt);
		caja.Empujar(-1);
		caja.rigidbody.velocity = new Vector3(0, 0, -0.4f);
		Engine.Frame(dt);
		// Pushing at -1 with an incoming z speed of -0.4 must leave exactly -1.55, and the push
		// sound must be looping.
		Assert.Equal(-1.55f, caja.rigidbody.velocity.z);
		Assert.True(caja.audio.isPlaying && caja.audio.loop);
		Assert.Equal(caja.sonidoEmpujar, caja.audio.played[0].Key);
		Assert.Equal(0.25f, caja.audio.played[0].Value, 4);
		caja.DejarDeEmpujar();
		Engine.Frame(dt);
		// Stopping the push must silence the loop by the following frame.
		Assert.False(caja.audio.isPlaying);

		// Falling at -3 must crush the victim exactly once; stopping then plays the landing clip
		// as the second sound and spawns a SuperPuff at half scale, 1.2 below and 0.8 behind the
		// crate's origin.
		caja.rigidbody.velocity = new Vector3(0, -3, 0);
		Engine.Frame(dt);
		Assert.Equal(1, victima.aplastar);
		caja.rigidbody.velocity = Vector3.zero;
		Engine.Frame(dt);
		Assert.Equal(caja.sonidoCaer, caja.audio.played[1].Key);
		Assert.Equal(0.3f, caja.audio.played[1].Value, 4);
		GameObject puff = GameObject.Find("SuperPuff(Clone)");
		Assert.True(Scene.Near(new Vector3(0, -1.2f, -0.8f), puff.transform.position));
		Assert.Equal(0.5f, puff.transform.localScale.x);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlomoCuelgaCaeSobreElSueloUnaVezAturdeAKebraYVuelveConResetLevel()
	{
		IslaBombaScript main = Scene.New();
		var kebra = Scene.Add<Receptor>("Kebra");
		// Ground on layer 8 at y 40 lies ten units below the weight at y 50.
		Scene.Add<BoxCollider>("Suelo", c => { c.gameObject.layer = 8; c.transform.position = new Vector3(0, 40, 5); });
		var plomo = Scene.Add<Plomo>("Plomo", p => {
			p.gameObject.AddComponent<Rigidbody>();
			p.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "golpe" };
			p.kebra = kebra.gameObject;
			p.transform.position = new Vector3(0, 50, 5);
		});
		Engine.Frame(dt);
		Rigidbody rb = plomo.rigidbody;
		rb.velocity = new Vector3(0, -5, 0);
		// While the weight hangs, a downward speed of 5 must be cut to 0 over 1.5 s; after 0.2 s
		// more, the same speed must persist for a frame, so the hold has ended.
		Engine.Run(1.5f, dt);
		Assert.Equal(0f, rb.velocity.y);
		Engine.Run(0.2f, dt);
		rb.velocity = new Vector3(0, -5, 0);
		Engine.Frame(dt);
		Assert.Equal(-5f, rb.velocity.y);

		plomo.Empujar(1);
		rb.velocity = new Vector3(0, 0, 3);
		Engine.Frame(dt);
		// Pushing at 1 with a z speed of 3 must give exactly 1.55, the crate's push speed in the
		// opposite direction.
		Assert.Equal(1.55f, rb.velocity.z);
		plomo.DejarDeEmpujar();

		// Placed two units above the ground, the weight must land within 0.1 s with a single
		// sound, an active Puff one unit above the ground, and exactly five Grogui messages to
		// kebra.
		plomo.transform.position = new Vector3(0, 42, 5);
		Engine.Run(0.1f, dt);
		Assert.Single(plomo.audio.played);
		GameObject puff = GameObject.Find("Puff(Clone)");
		Assert.True(Scene.Near(new Vector3(0, 41, 5), puff.transform.position) && puff.activeSelf);
		Assert.Equal(5, kebra.grogui);

		// ResetLevel must put the weight back at its starting height with no velocity.
		main.ResetLevel();
		Assert.True(Scene.Near(new Vector3(0, 50, 5), plomo.transform.position));
		Assert.Equal(Vector3.zero, rb.velocity);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RanaDeSueloSaltaUnArcoDe5YCambiaDePielConLaHora()
	{
		IslaBombaScript main = Scene.New();
		PlayerPrefs.SetFloat("FXVolume", 50);
		// Ground jumper starting at y 2 with a first pause of 1 s and a second of 0.5 s; it must
		// be kinematic and wearing the day skin after one frame.
		Frog rana = NuevaRana(f => { f.tipoSalto = TipoSaltos.Suelo; f.pausa1 = 1f; f.pausa2 = 0.5f; f.transform.position = new Vector3(0, 2, 10); });
		Engine.Frame(dt);
		Assert.Equal(rana.frogDayMat, Piel(rana));
		Assert.True(rana.rigidbody.isKinematic);
		// No jump within 1.46 s; over the next 55 frames exactly one jump, at volume 0.3.
		Engine.Run(1.46f, dt);
		Assert.Empty(rana.audio.played);
		float alto = 0;
		for (int i = 0; i < 55; i++) { Engine.Frame(dt); alto = Math.Max(alto, rana.transform.position.y); }
		Assert.Single(rana.audio.played);
		Assert.Equal(0.3f, rana.audio.played[0].Value, 4);
		// The peak of 7 (to one decimal) minus the start of 2 is the arc of 5 in the test's name,
		// and the landing must return to exactly 2.
		Assert.Equal(7f, alto, 1);
		Assert.Equal(2f, rana.transform.position.y);
		// The second jump must not come within 0.9 s of landing but must come within 0.2 s after
		// that.
		Engine.Run(0.9f, dt);
		Assert.Single(rana.audio.played);
		Engine.Run(0.2f, dt);
		Assert.Equal(2, rana.audio.played.Count);

		// Night must switch the skin to frogNightMat, and Sunset must switch it back to the day
		// skin.
		main.timeOfDay = GroundScript.TimeOfDay.Night;
		Engine.Frame(dt);
		Assert.Equal(rana.frogNightMat, Piel(rana));
		main.timeOfDay = GroundScript.TimeOfDay.Sunset;
		Engine.Frame(dt);
		Assert.Equal(rana.frogDayMat, Piel(rana));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RanaDeNenufarSaltaAlOtroGiraMiraALaDerechaVuelveYMiraALaIzquierda()
	{
		IslaBombaScript main = Scene.New();
		// Lily pads at z 0 and z 8; the frog sits 1.5 above whichever pad it is parented to.
		Nenufar n1 = NuevoNenufar("N1", 0), n2 = NuevoNenufar("N2", 8);
		Frog rana = NuevaRana(f => { f.tipoSalto = TipoSaltos.Nenufar; f.nenufar1 = n1.gameObject; f.nenufar2 = n2.gameObject; f.pausa1 = 2f; });
		Engine.Run(1f, dt);
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 0), rana.transform.position));
		Assert.Equal(n1.transform, rana.transform.parent);
		Engine.Run(1.6f, dt);
		// Mid-jump, the frog must be between the pads in z and higher than 4.5.
		Assert.InRange(rana.transform.position.z, 2f, 6f);
		Assert.True(rana.transform.position.y > 4.5f);
		Engine.Run(1.4f, dt);
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 8), rana.transform.position));
		Assert.Equal(n2.transform, rana.transform.parent);
		Engine.Run(2.3f, dt);
		// While on N2 the frog must pass through a height between 11 and 11.5, and later turn to
		// FrogDirection.Right still resting on N2.
		Assert.InRange(rana.transform.position.y, 11f, 11.5f);
		Engine.Run(3.2f, dt);
		Assert.Equal(FrogDirection.Right, rana._direction);
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 8), rana.transform.position));
		Engine.Run(2.5f, dt);
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 0), rana.transform.position));
		Assert.Equal(n1.transform, rana.transform.parent);
		// After returning to N1 the frog must face -z within 3 degrees; after it turns Left and
		// jumps again it must face +z. Five jump sounds play in all.
		Assert.True(Quaternion.Angle(rana.transform.rotation, Quaternion.LookRotation(-Vector3.forward)) <= 3f);
		Engine.Run(5f, dt);
		Assert.Equal(FrogDirection.Left, rana._direction);
		Engine.Run(1.5f, dt);
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 8), rana.transform.position));
		Assert.True(Quaternion.Angle(rana.transform.rotation, Quaternion.LookRotation(Vector3.forward)) <= 3f);
		Assert.Equal(5, rana.audio.played.Count);
		// The frog is moved away first so that ResetLevel has to put it back on N1.
		rana.transform.position += new Vector3(-3, 9, 0);
		main.ResetLevel();
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 0), rana.transform.position));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CajaBloqueadaNoSeMueveNoSubeYNoAplastaConDerrotaNiSuenaEnElAguaHastaReset()
	{
		IslaBombaScript main = Scene.New();
		Caja caja = NuevaCaja();
		var victima = Scene.Add<Receptor>("Victima", r => { r.gameObject.layer = 11; r.gameObject.AddComponent<BoxCollider>(); r.transform.position = new Vector3(0, -2, 0); });
		Engine.Frame(dt);
		caja.Empujar(1);
		// Upward speed while pushing at 1 is expected to be cancelled entirely, leaving the crate
		// still.
		caja.rigidbody.velocity = new Vector3(0, 2, 0);
		Engine.Frame(dt);
		Assert.Equal(Vector3.zero, caja.rigidbody.velocity);
		caja.DejarDeEmpujar();

		// With derrota set, a fall onto the victim must not crush it, and after a RainSplash
		// trigger, landing must spawn no SuperPuff.
		main.derrota = true;
		caja.rigidbody.velocity = new Vector3(0, -3, 0);
		Engine.Frame(dt);
		Assert.Equal(0, victima.aplastar);
		caja.SendMessage("OnTriggerEnter", Scene.Add<BoxCollider>("RainSplash"));
		caja.rigidbody.velocity = Vector3.zero;
		Engine.Frame(dt);
		Assert.Null(GameObject.Find("SuperPuff(Clone)"));
		// After ResetLevel, a landing must play the landing clip again, as the second entry in
		// audio.played.
		main.ResetLevel();
		caja.rigidbody.velocity = new Vector3(0, -3, 0);
		Engine.Frame(dt);
		caja.rigidbody.velocity = Vector3.zero;
		Engine.Frame(dt);
		Assert.Equal(caja.sonidoCaer, caja.audio.played[1].Key);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RanaDerrotadaSaleDespedidaGirandoYResetLaDevuelveFijadaEnElNivel19()
	{
		IslaBombaScript main = Scene.New();
		main.level = 19;
		Frog rana = NuevaRana(f => { f.tipoSalto = TipoSaltos.Suelo; f.pausa1 = 0.5f; f.transform.position = new Vector3(0, 2, 10); });
		Engine.Run(0.7f, dt);
		main.derrota = true;
		// The explosion at z 12 is 2 units in front of the frog at z 10.
		main.explosition = new Vector3(0, 0, 12);
		Engine.Run(1f, dt);
		Rigidbody rb = rana.rigidbody;
		Assert.Equal(19, rana.gameObject.layer);
		// A defeated frog on level 19 must move to layer 19, fly off with velocity (-10, 15, -5)
		// and angular velocity (10, 20, 10), and lose kinematic mode and every constraint.
		Assert.Equal(new Vector3(-10, 15, -5), rb.velocity);
		Assert.Equal(new Vector3(10, 20, 10), rb.angularVelocity);
		Assert.False(rb.isKinematic);
		Assert.Equal(RigidbodyConstraints.None, rb.constraints);
		Assert.Single(rana.audio.played);

		rana.transform.position = new Vector3(-3, 9, 4);
		// ResetLevel must restore layer 0, the starting spot, kinematic mode and the frozen x and
		// rotation, and the frog must jump again within 0.6 s.
		main.ResetLevel();
		Assert.Equal(0, rana.gameObject.layer);
		Assert.True(Scene.Near(new Vector3(0, 2, 10), rana.transform.position) && rb.isKinematic);
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation, rb.constraints);
		rb.velocity = rb.angularVelocity = Vector3.zero; // as the physics step leaves a kinematic body
		Engine.Run(0.6f, dt);
		Assert.Equal(2, rana.audio.played.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RanaDeCapa29SigueFisicaSeQuedaEnZ17YSoloSaltaParadaEnZ()
	{
		Scene.New();
		// Layer 29 makes this frog a non-kinematic body that is moved by physics instead of posed.
		Frog rana = NuevaRana(f => { f.gameObject.layer = 29; f.tipoSalto = TipoSaltos.Suelo; f.pausa1 = 0.5f; f.transform.position = new Vector3(0, 2, 20); });
		Engine.Frame(dt);
		Rigidbody rb = rana.rigidbody;
		Assert.False(rb.isKinematic);
		// From z 15 moving at -3, one frame must clamp it to z 17 and zero its z speed.
		rana.transform.position = new Vector3(0, 2, 15);
		rb.velocity = new Vector3(0, 0, -3);
		Engine.Frame(dt);
		Assert.Equal(17f, rana.transform.position.z);
		Assert.Equal(0f, rb.velocity.z);
		// While it drifts in z the frog must not jump; two still frames must bring one jump and
		// make it kinematic.
		rb.velocity = new Vector3(0, 0, 1);
		Engine.Run(1f, dt);
		Assert.Empty(rana.audio.played);
		rb.velocity = Vector3.zero;
		Engine.Frame(dt);
		Engine.Frame(dt);
		Assert.Single(rana.audio.played);
		Assert.True(rb.isKinematic);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NenufarFijaXYLocalesLimitaSuInclinacionYSeLlevaASuRana()
	{
		Scene.New();
		Nenufar n1 = NuevoNenufar("N1", 0), n2 = NuevoNenufar("N2", 8);
		Frog rana = NuevaRana(f => { f.tipoSalto = TipoSaltos.Nenufar; f.nenufar1 = n1.gameObject; f.nenufar2 = n2.gameObject; f.pausa1 = 1f; });
		// Links N2 back to the frog so that destroying N2 can be checked to take the frog with it.
		n2.rana = rana.gameObject;
		Engine.Frame(dt);
		// Moving N1 to (2, -1, 3) must snap its x and y back to 0 and keep z 3, carrying the child
		// frog to (0, 1.5, 3).
		n1.transform.position = new Vector3(2, -1, 3);
		Engine.Frame(dt);
		Assert.True(Scene.Near(new Vector3(0, 1.5f, 3), rana.transform.position));
		// A tilt of (300, 40, 358) must come back as (335, 25, 358), and the angular velocity must
		// keep only its z part.
		n1.transform.localRotation = Quaternion.Euler(300, 40, 358);
		n1.rigidbody.angularVelocity = new Vector3(1, 2, 3);
		Engine.Frame(dt);
		Assert.True(Scene.Near(new Vector3(0, 0, 3), n1.transform.position));
		Assert.True(Scene.Near(new Vector3(335, 25, 358), n1.transform.localEulerAngles, 0.1f));
		Assert.Equal(new Vector3(0, 0, 3), n1.rigidbody.angularVelocity);

		// Destroying N2 must destroy the frog; rana == null uses UnityEngine.Object's equality,
		// where a destroyed object compares equal to null.
		UnityEngine.Object.Destroy(n2.gameObject);
		Engine.Frame(dt);
		Assert.True(rana == null);

		// A second frog, with N1 as its first pad, must reach N3 within 2 s; destroying N1 must
		// then destroy this frog too, within two frames.
		rana = NuevaRana(f => { f.tipoSalto = TipoSaltos.Nenufar; f.nenufar1 = n1.gameObject; f.nenufar2 = NuevoNenufar("N3", 8).gameObject; f.pausa1 = 0.5f; });
		Engine.Run(2f, dt);
		Assert.Equal("N3", rana.transform.parent.name);
		UnityEngine.Object.Destroy(n1.gameObject);
		Engine.Frame(dt);
		Engine.Frame(dt);
		Assert.True(rana == null);
		Assert.Empty(Engine.Errors);
	}
}
