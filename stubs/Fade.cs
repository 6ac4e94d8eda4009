// Stand-in for the community (Unify wiki) Fade helper: static `use`, coroutine Alpha fading a material's alpha.
using System.Collections;
using UnityEngine;

public class Fade : MonoBehaviour
{
	public static Fade use;

	public void Awake()
	{
		use = this;
	}

	// Moves material.color's alpha from `from` to `to` over `seconds`, a step a frame, ending on `to`.
	public IEnumerator Alpha(Material material, float from, float to, float seconds)
	{
		float i = 0f;
		while (i < 1f)
		{
			i = seconds > 0f ? i + Time.deltaTime / seconds : 1f;
			Color c = material.color;
			c.a = Mathf.Lerp(from, to, i);
			material.color = c;
			yield return null;
		}
	}
}
