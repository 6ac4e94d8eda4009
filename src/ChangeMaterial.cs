/*
 * Switches a ground object between a day look and a night look by editing its shared material and
 * its direct children. Day and Night set the same shader properties with different values, swap
 * the main texture, and change its tiling. Then each visits the children: hierbaArbol* children
 * get a new shader and tint, the flor child's Flor is shown with its animation played or hidden
 * with the animation stopped, and seta moves in local z. Both also set the rim power of the
 * separate cloud material. ExecuteInEditMode lets the component run in the editor.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ChangeMaterial : MonoBehaviour
{
	public Texture dayTexture;

	public Texture nightTexture;

	public Shader shaderHierbasDay;

	public Shader shaderHierbasNight;

	public Shader shaderHierbasNightRara;

	public Texture hojasDay;

	public Texture hojasNight;

	public Material materialNubes;

	public virtual void Start()
	{
	}

	public virtual void Day()
	{
		// sharedMaterial edits change the material asset itself, so every renderer using it
		// changes too. In the editor these edits persist after play mode ends.
		renderer.sharedMaterial.SetColor("_SpecColor", new Vector4(0.039215688f, 0.19607843f, 0f, 1f));
		renderer.sharedMaterial.SetColor("_Color", new Vector4(0.07058824f, 0.39215687f, 0.0627451f, 0.7058824f));
		renderer.sharedMaterial.SetColor("_SColor", new Vector4(0.019607844f, 0.41568628f, 0.07058824f, 0.75686276f));
		renderer.sharedMaterial.SetColor("_RimColor", new Vector4(0.11764706f, 0.23529412f, 0.078431375f, 0.6666667f));
		renderer.sharedMaterial.SetColor("_OutlineColor", new Vector4(0f, 0.19607843f, 0f, 1f));
		renderer.sharedMaterial.SetFloat("_RimPower", 0.09803922f);
		renderer.sharedMaterial.SetFloat("_Shininess", 0.3137255f);
		renderer.sharedMaterial.SetFloat("_ZSmooth", 2f);
		renderer.sharedMaterial.mainTexture = dayTexture;
		// The texture repeats 24 times per axis by day and 16 by night.
		renderer.sharedMaterial.mainTextureScale = new Vector2(24f, 24f);
		// Iterating a Transform visits only immediate children, not deeper descendants.
		foreach (Transform child in transform)
		{
			if (child.gameObject.name.StartsWith("hierbaArbol"))
			{
				// Only the first material slot of each grass child is changed.
				child.renderer.sharedMaterials[0].shader = shaderHierbasDay;
				child.renderer.sharedMaterials[0].SetColor("_Color", new Vector4(0.32156864f, 0.32156864f, 0.32156864f, 1f));
			}
			else if (child.gameObject.name.Equals("flor"))
			{
				foreach (Transform florChild in child)
				{
					if (florChild.gameObject.name.Equals("Flor"))
					{
						florChild.gameObject.SetActive(true);
						// The animation is on the flor object itself and is played once for each
						// child named "Flor" found under it.
						child.gameObject.animation.Play();
					}
				}
			}
			else if (child.gameObject.name.Equals("seta"))
			{
				Vector3 localPosition = child.localPosition;
				localPosition.z = -6.476824f;
				child.localPosition = localPosition;
			}
		}
		materialNubes.SetFloat("_RimPower", -0.2f);
	}

	public virtual void Night()
	{
		renderer.sharedMaterial.SetColor("_SpecColor", new Vector4(0.20784314f, 0.54509807f, 0.101960786f, 1f));
		renderer.sharedMaterial.SetColor("_Color", new Vector4(0.08235294f, 0.34509805f, 0.06666667f, 0.75686276f));
		renderer.sharedMaterial.SetColor("_SColor", new Vector4(0.11372549f, 0.5058824f, 0.15294118f, 0.75686276f));
		renderer.sharedMaterial.SetColor("_RimColor", new Vector4(0.11764706f, 0.44313726f, 0.3254902f, 0.5137255f));
		renderer.sharedMaterial.SetColor("_OutlineColor", new Vector4(0.05490196f, 0.16078432f, 0.011764706f, 1f));
		renderer.sharedMaterial.SetFloat("_RimPower", 0.13725491f);
		renderer.sharedMaterial.SetFloat("_Shininess", 0.22f);
		renderer.sharedMaterial.SetFloat("_ZSmooth", 2f);
		renderer.sharedMaterial.mainTexture = nightTexture;
		renderer.sharedMaterial.mainTextureScale = new Vector2(16f, 16f);
		foreach (Transform child in transform)
		{
			if (child.gameObject.name.StartsWith("hierbaArbol"))
			{
				child.renderer.sharedMaterials[0].shader = shaderHierbasNight;
				child.renderer.sharedMaterials[0].SetColor("_Color", new Vector4(0.21176471f, 0.26666668f, 0.49411765f, 1f));
			}
			else if (child.gameObject.name.Equals("flor"))
			{
				foreach (Transform florChild in child)
				{
					if (florChild.gameObject.name.Equals("Flor"))
					{
						child.gameObject.animation.Stop();
						florChild.gameObject.SetActive(false);
					}
				}
			}
			else if (child.gameObject.name.Equals("seta"))
			{
				Vector3 localPosition = child.localPosition;
				localPosition.z = -4.279069f;
				child.localPosition = localPosition;
			}
		}
		materialNubes.SetFloat("_RimPower", 0.15f);
	}
}
