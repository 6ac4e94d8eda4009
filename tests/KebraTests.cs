// Kebra, the boss bird, with Turtle, Plomo and the bridge switch (ResetPuente).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class KebraTests
{
	const float Dt = 0.02f;
	/// <summary>
	/// The nest position where the bird starts and where ResetLevel is expected to put it back.
	/// </summary>
	static readonly Vector3 Inicio = new Vector3(-35.28f, 9f, 9.56f);

	/// <summary>The level's main script, counting its Victoria calls.</summary>
	class Isla : IslaBombaScript { public int victorias; public override void Victoria() { victorias++; base.Victoria(); } }
	/// <summary>The explosive's and the bridge's own scripts (not in src): receivers of their messages.</summary>
	class Receptor : MonoBehaviour { public int explosiones; void Explode() { explosiones++; } void SepararJointObjects() { } }

	/// <summary>
	/// Escena refills these fields. xUnit builds a new instance of the class for each test, so no
	/// state carries over between tests.
	/// </summary>
	Isla isla;
	Kebra kebra;
	GameObject nido, bloque1, bloque2;
	Receptor explosivo1, explosivo2;
	ResetPuente puente;
	/// <summary>
	/// Clips are compared by reference in Veces and in the played-list asserts.
	/// </summary>
	readonly AudioClip grito = new AudioClip { name = "grito" }, bloqueRoto = new AudioClip { name = "bloqueRoto" }, yunque = new AudioClip { name = "yunque" };

	/// <summary>Camera, FX volume 80, the blocks on a pillar whose local z is world height (36.5174 over each lane end),
	/// the bridge switch in place, and the bird in its nest at Inicio.</summary>
	void Escena(bool explosivos = false)
	{
		// Clear is used instead of Scene.New because Escena builds its own "Camera" carrying the
		// counting Isla.
		Engine.Clear();
		PlayerPrefs.SetFloat("FXVolume", 80);
		isla = Scene.Add<Isla>("Camera", m => { m.gameObject.AddComponent<Camera>(); m.gameObject.AddComponent<SmoothFollow2D>(); });
		var pilar = new GameObject("Pilar");
		pilar.transform.position = new Vector3(-47.28f, 14f, 0f);
		// A -90° turn about x maps local y to minus world z, so the blocks' local y of -17.8 and
		// -4.08 land at world z 17.8 and 4.08. These are the lane ends the patrol is asserted to
		// reach.
		pilar.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
		bloque1 = Caja("Bloque1", new Vector3(0f, -17.8f, 0f), pilar.transform);
		bloque2 = Caja("Bloque2", new Vector3(0f, -4.08f, 0f), pilar.transform);
		if (explosivos) { explosivo1 = Explosivo(); explosivo2 = Explosivo(); }
		// The bridge is a Receptor so that the bridge message sent to it has a receiver.
		puente = Scene.Add<ResetPuente>("Interruptor", p => { p.puenteStart = Scene.Add<Receptor>("Puente").gameObject; p.gameObject.AddComponent<AudioSource>(); });
		nido = new GameObject("Nido");
		// The bird is parented to the nest through the third argument, which the self-destroy test
		// depends on.
		kebra = Scene.Add<Kebra>("Kebra", k => {
			k.transform.position = Inicio;
			k.gameObject.AddComponent<AudioSource>();
			var anim = k.gameObject.AddComponent<Animation>();
			// Each clip is registered under its own name, so IsPlaying("flyIdle") and
			// anim["aniGrogui"] can find it.
			Func<string, AnimationClip> clip = n => { var c = new AnimationClip { name = n }; anim.AddClip(c, n); return c; };
			k.flyIdle = clip("flyIdle"); k.flyGrito = clip("flyGrito"); k.flyTaking = clip("flyTaking");
			k.ataqueAbajo = clip("ataqueAbajo"); k.ataqueArriba = clip("ataqueArriba");
			k.aniGrogui = clip("aniGrogui"); anim["aniGrogui"].wrapMode = WrapMode.Loop;
			k.grito = grito; k.bloqueRoto = bloqueRoto; k.yunque = yunque;
			k.bloque1 = bloque1; k.bloque2 = bloque2; k.puente = puente.gameObject;
			// Explosives are wired only when asked for. The reset test expects "Explosive1" and
			// "Explosive2" to appear without them.
			if (explosivos) { k.explosive1 = explosivo1.gameObject; k.explosive2 = explosivo2.gameObject; }
		}, nido.transform);
	}

	static GameObject Caja(string name, Vector3 pos, Transform parent = null)
	{
		var go = new GameObject(name);
		go.AddComponent<BoxCollider>();
		go.transform.parent = parent;
		// The parent is set first, so the local position is taken relative to the pillar.
		if (parent != null) go.transform.localPosition = pos; else go.transform.position = pos;
		return go;
	}

	static Receptor Explosivo()
	{
		var e = Scene.Add<Receptor>("Explosivo");
		// Inactive at first. The upward-attack test expects it activated, renamed and moved onto
		// its block.
		e.gameObject.SetActive(false);
		return e;
	}

	static bool Hasta(Func<bool> cond, float seconds, float dt = Dt)
	{
		// Frames run until cond holds or the time runs out, and cond is called once more for the
		// result. Lambdas with side effects, like the zMin and zMax trackers, also run on that
		// last call.
		for (float t = 0; t < seconds && !cond(); t += dt) Engine.Frame(dt);
		return cond();
	}

	/// <summary>
	/// Counts how many plays of this exact clip were recorded.
	/// </summary>
	int Veces(AudioClip c) { return kebra.audio.played.Count(p => p.Key == c); }

	[Fact]
	public void EntranceRisesScreamsGlidesShrinkingToTheWaypointsThenPatrolsTheLane()
	{
		Escena();
		// At 2.02 s the bird has left the nest but has not moved yet. No scream has played by 4.70
		// s, and by 5.98 s it has risen 18 and screamed once at 0.8 (FX volume 80).
		Engine.Run(2.02f, Dt);
		Assert.Null(kebra.transform.parent);
		Assert.True(Scene.Near(Inicio, kebra.transform.position));
		Engine.Run(2.68f, Dt);
		Assert.Equal(0, Veces(grito));
		Engine.Run(1.28f, Dt);
		Assert.Equal(Inicio.y + 18f, kebra.transform.position.y, 0.01f);
		Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<AudioClip, float>(grito, 0.8f) }, kebra.audio.played);
		Engine.Run(1.28f, Dt);
		// The scale goes from 1.25 to 1, passing 1.125 halfway along the glide, and reaches 1 by
		// the lane's first waypoint.
		Assert.Equal(1.125f, kebra.transform.localScale.x, 0.01f);
		Assert.True(Scene.Near(new Vector3(-35.28261f, 26.28427f, 9.56494f), kebra.transform.position, 0.05f));
		Engine.Run(0.76f, Dt);
		Assert.True(Scene.Near(new Vector3(-47.28261f, 28.28427f, 9.56494f), kebra.transform.position, 0.35f));
		Assert.Equal(1f, kebra.transform.localScale.y, 0.01f);
		float zMin = 99f, zMax = -99f;
		Hasta(() => { zMin = Math.Min(zMin, kebra.transform.position.z); zMax = Math.Max(zMax, kebra.transform.position.z); return false; }, 12f);
		Assert.Equal(4.08f, zMin, 0.1f);
		Assert.Equal(17.8f, zMax, 0.1f);
		// Steps of 6.25° overshoot each turn; the overshoot is turned back, so the legs stay 90° apart.
		var rumbos = new float[3];
		for (int i = 0; i < 3; i++) {
			// The loop waits alternately for the high end and the low end in 0.025 s frames. The
			// lambda captures i, but Hasta runs inside the same iteration.
			Assert.True(Hasta(() => i % 2 == 0 ? kebra.transform.position.z > 17.7f : kebra.transform.position.z < 4.2f, 5f, 0.025f));
			rumbos[i] = kebra.transform.eulerAngles.y;
		}
		Assert.Equal(90f, Math.Abs(Mathf.DeltaAngle(rumbos[0], rumbos[1])), 0.01f);
		Assert.Equal(0f, Mathf.DeltaAngle(rumbos[0], rumbos[2]), 0.01f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ATurtleBelowAPassEndIsWarnedOfGrabbedCarriedAndThrown()
	{
		Escena();
		// The turtle is put below the low lane end, so the bird is expected to scream twice as a
		// warning and move the camera.
		var tortuga = Scene.Add<Turtle>("tortuga", t => { t.gameObject.AddComponent<BoxCollider>(); t.gameObject.AddComponent<Rigidbody>(); t.transform.position = new Vector3(-47.28f, 19f, 4.08f); });
		Assert.True(Hasta(() => Veces(grito) == 2, 12f));
		Assert.True(Scene.Near(new Vector3(-83.81722f, 33.49393f, 12.37516f), isla.transform.position));
		// One frame of 0.025 s makes the side-on turn (a step of 6.25°) and the throw's turn overshoot; each is turned back.
		float rumbo = kebra.transform.eulerAngles.y;
		Engine.Frame(0.025f);
		Assert.True(Hasta(() => tortuga.transform.parent == kebra.transform, 4f));
		Assert.Equal(40f, Mathf.DeltaAngle(rumbo, kebra.transform.eulerAngles.y), 0.01f);
		// On the grab the bird has dipped to 21 or lower and the turtle has turned kinematic.
		Assert.True(kebra.transform.position.y <= 21f && tortuga.rigidbody.isKinematic);
		Assert.True(Hasta(() => kebra.transform.position.z > 5f, 4f));
		Assert.InRange(kebra.transform.position.y, 28.28f, 28.39f);
		Assert.True(Hasta(() => kebra.transform.position.z < 4.1f, 10f));
		rumbo = kebra.transform.eulerAngles.y;
		Assert.True(Hasta(() => kebra.transform.eulerAngles.y != rumbo, 1f));
		Engine.Frame(0.025f);
		// The turtle is released at the next low-end turn, thrown at 20 along z and no longer
		// kinematic.
		Assert.True(Hasta(() => tortuga.transform.parent == null, 10f));
		Assert.Equal(90f, Mathf.DeltaAngle(rumbo, kebra.transform.eulerAngles.y), 0.01f);
		Assert.True(kebra.transform.position.z < 4.1f);
		Assert.Equal(-47.23459f, tortuga.transform.position.x, 0.001f);
		Assert.Equal(20f, tortuga.rigidbody.velocity.z);
		Assert.False(tortuga.rigidbody.isKinematic);
		Engine.Run(1f, Dt);
		// 6.3 − 2π ≈ 0.0168 rad ≈ 0.96°, inside the asserted range of 0.9 to 1.
		Assert.InRange(Vector3.Angle(Vector3.up, kebra.transform.up), 0.9f, 1f); // the loop ends 6.3 rad round
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterTwoPlainPassesAPenguinAboveStartsTheUpwardAttackThatBlowsTheBlockOnItsSide()
	{
		Escena(explosivos: true);
		// A plain box named "penguin" sits above the low lane end.
		Caja("penguin", new Vector3(-47.28f, 38f, 4.08f));
		float zMax = 0f;
		Assert.True(Hasta(() => { zMax = Math.Max(zMax, kebra.transform.position.z); return Veces(grito) == 2; }, 20f));
		float rumbo = kebra.transform.eulerAngles.y;
		Engine.Frame(0.025f); // a 6.25° step: the side-on turn overshoots and is turned back
		Assert.True(Hasta(() => { zMax = Math.Max(zMax, kebra.transform.position.z); return kebra.transform.position.y > 30f; }, 20f));
		// Two plain passes happen first, so the high end at 17.8 has been reached before the
		// climb.
		Assert.True(zMax >= 17.8f);
		Assert.Equal(40f, Mathf.DeltaAngle(rumbo, kebra.transform.eulerAngles.y), 0.01f);
		Assert.True(Hasta(() => explosivo2.explosiones > 0, 1f));
		Assert.True(kebra.transform.position.y > 38f && bloque2.transform.position.y > 44f);
		// The explosive is expected at the raised block's position, active and renamed. The other
		// explosive and block stay as they were.
		Assert.Equal(bloque2.transform.position, explosivo2.transform.position);
		Assert.True(explosivo2.gameObject.activeSelf);
		Assert.Equal("Explosive2", explosivo2.name);
		Assert.Equal(new System.Collections.Generic.KeyValuePair<AudioClip, float>(bloqueRoto, 0.8f), kebra.audio.played.Last());
		Assert.Equal(0, explosivo1.explosiones);
		Assert.Equal(36.5174f, bloque1.transform.position.y, 0.001f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APlomoFromAboveStunsItDownToTheBridgeUntilTheStunClipPasses5s()
	{
		Escena();
		Engine.Run(9f, Dt);
		// A plomo from below hits the bird, and no anvil sound is expected from it.
		var plomo = Caja("Plomo", kebra.transform.position - Vector3.up);
		kebra.SendMessage("OnCollisionEnter", new Collision(plomo.GetComponent<Collider>()));
		Engine.Run(0.5f, Dt);
		Assert.Equal(0, Veces(yunque));
		plomo.transform.position = kebra.transform.position + Vector3.up;
		kebra.SendMessage("OnCollisionEnter", new Collision(plomo.GetComponent<Collider>()));
		// The hit time and height are kept to time the stun. The bird holds still for 0.48 s,
		// drops near 18.5, then rises again 5.4 to 5.7 s after the hit, flying idle.
		float golpe = Time.time, y = kebra.transform.position.y;
		Assert.Equal(0.8f, kebra.audio.played.Last().Value);
		Assert.Equal(yunque, kebra.audio.clip);
		Engine.Run(0.48f, Dt);
		Assert.Equal(y, kebra.transform.position.y);
		Engine.Run(1f, Dt);
		Assert.Equal(18.5f, kebra.transform.position.y, 0.5f);
		Assert.True(Hasta(() => kebra.transform.position.y > 18.6f, 6f));
		Assert.InRange(Time.time - golpe, 5.4f, 5.7f);
		Assert.True(kebra.animation.IsPlaying("flyIdle"));
		Assert.True(Hasta(() => kebra.transform.position.y >= 28.28f, 3f));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StunnedByAPlomoWithTheBridgeSwitchMovedAwayItFallsOutScreamingOnceAndWinsOnce()
	{
		Escena();
		Engine.Run(9f, Dt);
		// Activar(null) moves the bridge switch away before the stun, so the stunned bird falls
		// out instead of landing.
		puente.Activar(null);
		var plomo = Scene.Add<Plomo>("Plomo", p => {
			p.kebra = kebra.gameObject;
			p.gameObject.AddComponent<Rigidbody>(); p.gameObject.AddComponent<AudioSource>(); p.gameObject.AddComponent<BoxCollider>();
			p.transform.position = kebra.transform.position + Vector3.up;
		});
		kebra.SendMessage("OnCollisionEnter", new Collision(plomo.GetComponent<Collider>()));
		int gritos = Veces(grito);
		Assert.True(Hasta(() => kebra.transform.position.y < -3f, 3f));
		Engine.Run(1f, Dt);
		// Exactly one more scream, one victory and one anvil sound are expected, even though
		// frames keep running after the fall.
		Assert.Equal(gritos + 1, Veces(grito));
		Assert.Equal(1, isla.victorias);
		Assert.True(isla.GetVictoria());
		Assert.Equal(1, Veces(yunque));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ItDestroysItselfOnceItsOriginalParentIsGone()
	{
		Escena();
		Engine.Frame(Dt);
		// The nest is destroyed after one frame. The bird outlives it by one frame and is gone the
		// frame after. The (bool) casts use Unity's conversion, which is false once an object is
		// destroyed.
		UnityEngine.Object.Destroy(nido);
		Engine.Frame(Dt);
		Assert.False((bool)nido);
		Assert.True((bool)kebra);
		Engine.Frame(Dt);
		Assert.False((bool)kebra);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ResetLevelRestoresBlocksPoseScaleAndTheEntranceAndMissingExplosivesComeFromThePrefab()
	{
		Escena();
		Engine.Run(10f, Dt);
		// Explosives were never wired in this scene, yet both are expected to exist by now.
		Assert.NotNull(GameObject.Find("Explosive1"));
		Assert.NotNull(GameObject.Find("Explosive2"));
		bloque1.SetActive(false);
		bloque2.transform.position += Vector3.up * 5f;
		// Reset restores the hidden and the moved block, the nest pose, an identity rotation and a
		// scale of 1.25. The entrance then replays: still at Inicio after 1.96 s and risen 0.5 s
		// later.
		isla.ResetLevel();
		Assert.True(bloque1.activeSelf);
		Assert.Equal(36.5174f, bloque2.transform.position.y, 0.001f);
		Assert.True(Scene.Near(Inicio, kebra.transform.position));
		Assert.Equal(Quaternion.identity.eulerAngles, kebra.transform.eulerAngles);
		Assert.Equal(new Vector3(1.25f, 1.25f, 1.25f), kebra.transform.localScale);
		Engine.Run(1.96f, Dt);
		Assert.True(Scene.Near(Inicio, kebra.transform.position));
		Engine.Run(0.5f, Dt);
		Assert.True(kebra.transform.position.y > Inicio.y + 1f);
		Assert.Empty(Engine.Errors);
	}
}
