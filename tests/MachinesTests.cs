using UnityEngine;
using Xunit;

public class MachinesTests
{
	[Fact]
	public void PressingTheButtonBringsItsManualListenerToPosicion2()
	{
		Scene.New();
		var listener = Scene.Add<Listener>("Puerta", l => {
			l.tipo = TipoMovimiento.Manual;
			l.posicion2 = new Vector3(0, 3, 0);
			l.velocidad1 = l.velocidad2 = 2f;
		});
		var button = Scene.Add<Button>("Boton", b => { b.listeners = 1; b.listener1 = listener.gameObject; });
		Engine.Frame(0.02f);
		button.Pulsar();
		Engine.Run(4f, 0.02f);
		Assert.True(Scene.Near(new Vector3(0, 3, 0), listener.transform.position));
		Assert.Empty(Engine.Errors);
	}
}
