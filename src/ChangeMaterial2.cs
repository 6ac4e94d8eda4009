/*
 * Switches a scene between day, evening and night looks by rewriting materials, colors, emission
 * values, a shader and a light on this object and its children. Day writes the day set. Evening
 * and Night both go through NightAux, which writes the night set. Its flag changes only the
 * cieloMontain shader and the LuzLuna light, so Evening pairs night colors with the day sky shader
 * and a dark moon light. Children are matched by name, with prefixes for some groups and exact
 * names for others, and the first matching branch wins.
 */
using UnityEngine;
// attach to the current object to have this script run in the editor to immediately update the rock material
// otherwise, just let it run in play mode
[ExecuteInEditMode]
public class ChangeMaterial2 : MonoBehaviour 
{
	/// <summary>
	/// The flecos materials go into slot 2 of this renderer and of the Colinas children; the hierba
	/// materials replace the single material of HierbaFondo children.
	/// </summary>
	public Material flecosDay, hierbaDay, flecosNight, hierbaNight;
		
	public virtual void Start () 
	{
	}
	
	public virtual void Day() 
	{
		// Copies this object's material list, swaps slot 2 and assigns the array through
		// materials, which gives this renderer its own instances; the renderer must have at least
		// three materials.
		Material[] mats = transform.renderer.sharedMaterials;
		mats[2] = flecosDay;
		transform.renderer.materials = mats;

		// GetComponentsInChildren also returns this object's own Transform, so the root is checked
		// by name too, while inactive children are skipped.
		foreach (Transform child in gameObject.GetComponentsInChildren(typeof(Transform))) 
		{
			// Prefix checks let every object whose name begins with HierbaFondo, Colinas or
			// FloresFondo share one branch.
			if(child.name.StartsWith("HierbaFondo"))
			{
				child.renderer.sharedMaterial = hierbaDay;
			}
			else if(child.name.StartsWith("Colinas"))
			{
				mats = child.renderer.sharedMaterials;
				mats[2] = flecosDay;
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name.StartsWith("FloresFondo"))
			{
				mats = child.renderer.sharedMaterials;
				// Setting color on an entry of sharedMaterials edits the shared material itself,
				// so every renderer using it changes too, and in edit mode the material asset
				// keeps the new color.
				mats[1].color = new Color(0.62352943f, 0.90588236f, 0.5137255f);
				mats[0].color = new Color(0.27450982f, 0.43529412f, 0.27450982f);
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name == "Arbol3D")
			{
				mats = child.renderer.sharedMaterials;
				mats[0].color = new Color(0.3882353f, 0.3882353f, 0.3882353f);
				mats[1].color = new Color(0.6313726f, 0.60784316f, 0.60784316f);
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name == "FlecosFondoRevert")
			{
				mats = child.renderer.sharedMaterials;
				// _Emission is set by name, so it only has an effect if the shader declares that
				// property.
				mats[0].SetColor("_Emission", new Color(0.20784314f, 0.20784314f, 0.20784314f));
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name == "LucesHadiles")
			{
				mats = child.renderer.sharedMaterials;
				// Only the alpha differs between looks: about 0.24 here against about 0.13 in
				// NightAux.
				mats[0].color = new Color(1, 1, 0, 0.23921569f);
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name == "ArbolesFalsos")
			{
				mats = child.renderer.sharedMaterials;
				mats[0].SetColor("_Emission", new Color(0.043137256f, 0.043137256f, 0.043137256f));
				mats[1].SetColor("_Emission", new Color(0.043137256f, 0.043137256f, 0.043137256f));
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name == "Fondo1")
			{
				mats = child.renderer.sharedMaterials;
				mats[0].color = new Color(0.7294118f, 0.69411767f, 0.7019608f);
				child.renderer.sharedMaterials = mats;
			}
			else if(child.name == "Fondo2")
			{
				mats = child.renderer.sharedMaterials;
				mats[0].SetColor("_Emission", new Color(0.2f, 0.19607843f, 0.19607843f));
				child.renderer.sharedMaterials = mats;
			}	
			else if(child.name == "cieloMontain")
			{
				// Day uses the same Soft Edge Unlit shader that Evening keeps.
				child.renderer.sharedMaterial.shader = Shader.Find("Transparent/Cutout/Soft Edge Unlit");
			}
			else if(child.name == "LuzLuna")
			{
				((Light)child.gameObject.GetComponent(typeof(Light))).intensity = 0f;
			}
		}
	}
	
	public virtual void Evening()
	{
		NightAux(false);
	}

	// Similar to day (look above) but applied to night.
	public virtual void Night() 
	{
		NightAux(true);
	}
	
	public virtual void NightAux(bool noche) {
		Material[] mats = transform.renderer.sharedMaterials;
		mats[2] = flecosNight;
		transform.renderer.materials = mats;
		
		// Branch order and names mirror Day, so a name added to one method and not the other keeps
		// its last look when the scene switches.
		foreach (Transform child in gameObject.GetComponentsInChildren(typeof(Transform))) 
		{
				if(child.name.StartsWith("HierbaFondo"))
				{
					child.renderer.sharedMaterial = hierbaNight;
				}
				else if(child.name.StartsWith("Colinas"))
				{
					mats = child.renderer.sharedMaterials;
					mats[2] = flecosNight;
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name.StartsWith("FloresFondo"))
				{
					mats = child.renderer.sharedMaterials;
					mats[1].color = new Color(0.39215687f, 0.5803922f, 0.32156864f);
					mats[0].color = new Color(0.27058825f, 0.36862746f, 0.23529412f);
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "Arbol3D")
				{
					mats = child.renderer.sharedMaterials;
					mats[0].color = new Color(0.8666667f, 0.8666667f, 0.8666667f);
					mats[1].color = new Color(0.4627451f, 0.43529412f, 0.43529412f);
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "FlecosFondoRevert")
				{
					mats = child.renderer.sharedMaterials;
					mats[0].SetColor("_Emission", new Color(0.07450981f, 0.07450981f, 0.07450981f));
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "LucesHadiles")
				{
					mats = child.renderer.sharedMaterials;
					mats[0].color = new Color(1, 1, 0, 0.1254902f);
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "ArbolesFalsos")
				{
					mats = child.renderer.sharedMaterials;
					mats[0].SetColor("_Emission", new Color(0.1764706f, 0.1764706f, 0.1764706f));
					mats[1].SetColor("_Emission", new Color(0.1764706f, 0.1764706f, 0.1764706f));
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "Fondo1")
				{
					mats = child.renderer.sharedMaterials;
					mats[0].color = new Color(0.36078432f, 0.38431373f, 0.84705883f);
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "Fondo2")
				{
					mats = child.renderer.sharedMaterials;
					mats[0].SetColor("_Emission", new Color(0.15686275f, 0.15294118f, 0.4117647f));
					child.renderer.sharedMaterials = mats;
				}
				else if(child.name == "cieloMontain")
				{
					if(noche)
						child.renderer.sharedMaterial.shader = Shader.Find("Transparent/Cutout/Diffuse");
					else
						child.renderer.sharedMaterial.shader = Shader.Find("Transparent/Cutout/Soft Edge Unlit");
				}
				else if(child.name == "LuzLuna")
				{
					// The cast assumes LuzLuna has a Light component; its intensity is 0.7 for
					// Night and 0 for Evening, as in Day.
					if(noche)
						((Light)child.gameObject.GetComponent(typeof(Light))).intensity = 0.7f;
					else
						((Light)child.gameObject.GetComponent(typeof(Light))).intensity = 0f;
				}
		}
	}
}
