using UnityEngine;
using Xunit;

public class MachinesTests
{
	static GameObject Camera()
	{
		var cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<IslaBombaScript>();
		cam.AddComponent<SmoothFollow2D>();
		return cam;
	}

	[Fact]
	public void PressingTheButtonBringsItsManualListenerToPosicion2()
	{
		Engine.Clear();
		Camera();
		var part = new GameObject("Puerta");
		part.SetActive(false);
		var listener = part.AddComponent<Listener>();
		listener.tipo = TipoMovimiento.Manual;
		listener.posicion1 = new Vector3(0, 0, 0);
		listener.posicion2 = new Vector3(0, 3, 0);
		listener.velocidad1 = listener.velocidad2 = 2f;
		part.SetActive(true);
		var button = new GameObject("Boton").AddComponent<Button>();
		button.listeners = 1;
		button.listener1 = part;
		Engine.Frame(0.02f);
		button.Pulsar();
		Engine.Run(4f, 0.02f);
		Assert.True(Vector3.Distance(new Vector3(0, 3, 0), part.transform.position) < 0.01f);
		Assert.Empty(Engine.Errors);
	}
}
