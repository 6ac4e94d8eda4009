// The start: does the engine's part for one small level. It builds the scene in code, as the editor's
// scene would hold it, presses the button after 1 s, delivers the sun's trigger after 3 s, and runs
// about 6 s at 50 frames a second, printing the listener, the frog and the score once a second.
using System;
using UnityEngine;

static class Program
{
	// An object built inactive, so that its fields are set before Awake, as a scene's are.
	static T Add<T>(string name, Transform parent, Action<T> setUp) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		T c = go.AddComponent<T>();
		setUp(c);
		go.SetActive(true);
		return c;
	}

	static GameObject Child(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static void Main()
	{
		var camera = Add<IslaBombaScript>("Camera", null, m => { m.gameObject.AddComponent<Camera>(); m.gameObject.AddComponent<SmoothFollow2D>(); m.level = 1; });
		Add<WelnoVan.PauseController>("Pause Controller", null, p => { });
		Add<Preferences>("Preferences", null, p => { });

		var listener = Add<Listener>("Puerta", null, l => {
			l.tipo = TipoMovimiento.Manual;
			l.posicion1 = new Vector3(0, 0, 5);
			l.posicion2 = new Vector3(0, 4, 5);
			l.velocidad1 = l.velocidad2 = 2f;
			l.sonidoLlegar2 = new AudioClip { name = "llegar" };
		});
		var button = Add<Button>("Boton", null, b => { b.listeners = 1; b.listener1 = listener.gameObject; });

		var frog = Add<Frog>("Rana", null, f => {
			f.transform.position = new Vector3(0, 1, 10);
			f.gameObject.AddComponent<Rigidbody>();
			f.gameObject.AddComponent<BoxCollider>();
			f.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "salto" };
			f.animIdle = new AnimationClip { name = "idle" };
			f.animJump = new AnimationClip { name = "jump" };
			Animation a = f.gameObject.AddComponent<Animation>();
			a.AddClip(f.animIdle, "idle");
			a.AddClip(f.animJump, "jump");
			f.tipoSalto = TipoSaltos.Suelo;
			f.pausa1 = 1f;
			f.pausa2 = 0.5f;
			f.frogDayMat = new Material(Shader.Find("Frog/Day"));
			f.frogNightMat = new Material(Shader.Find("Frog/Night"));
			Child("RanaMesh", f.transform).AddComponent<MeshRenderer>().sharedMaterial = f.frogNightMat;
		});

		Transform hud = new GameObject("HUD").transform;
		Child("SolPos", Child("MetaObjects", hud).transform);
		Transform panel = Child("Panel2", Child("Anchor", Child("Camera", Child("MainHUD", hud).transform).transform).transform).transform;
		var score = Child("ScoreSol", panel).AddComponent<ShowPoints>();
		var sol = Add<Sol>("Sol", null, s => {
			s.transform.position = new Vector3(0, 2, 15);
			s.gameObject.AddComponent<BoxCollider>();
			s.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "sol" };
			Child("Luz", s.transform).AddComponent<Light>();
			s.circulo = Child("circulo", s.transform);
			s.circulo.AddComponent<SolCirculo>();
			s.rayitas = Child("rayitas", s.transform);
			s.rayitas.AddComponent<SkinnedMeshRenderer>();
			s.rayitas.AddComponent<SolRayitas>();
		});

		const float dt = 0.02f;
		for (int frame = 1; frame <= 300; frame++)
		{
			Engine.Frame(dt);
			if (frame == 50) { Console.WriteLine("-- the button is pressed"); button.Pulsar(); }
			if (frame == 150) { Console.WriteLine("-- the sun is taken"); sol.SendMessage("OnTriggerEnter", frog.GetComponent<Collider>()); }
			if (frame % 50 == 0)
				Console.WriteLine(string.Format("t={0:F1}s  listener {1}  frog height {2:F2}  score {3} (HUD {4})",
					Time.time, listener.transform.position, frog.transform.position.y, camera.puntos, score.points));
		}
		Console.WriteLine(Engine.Errors.Count == 0 ? "no error logged" : Engine.Errors.Count + " errors logged:\n" + string.Join("\n", Engine.Errors));
	}
}
