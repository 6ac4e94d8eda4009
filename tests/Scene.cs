using System;
using UnityEngine;

/// <summary>Builds scenes as the editor's scene would hold them: fields are set before Awake.</summary>
static class Scene
{
	/// <summary>Empties the scene and adds "/Camera" with Camera, IslaBombaScript and SmoothFollow2D.</summary>
	public static IslaBombaScript New()
	{
		Engine.Clear();
		return Add<IslaBombaScript>("Camera", m => { m.gameObject.AddComponent<Camera>(); m.gameObject.AddComponent<SmoothFollow2D>(); });
	}

	/// <summary>A new object with a component of type T, set up by setUp before its Awake runs.</summary>
	public static T Add<T>(string name, Action<T> setUp = null, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		T c = go.AddComponent<T>();
		if (setUp != null) setUp(c);
		go.SetActive(true);
		return c;
	}

	public static bool Near(Vector3 a, Vector3 b, float tolerance = 0.01f) { return Vector3.Distance(a, b) < tolerance; }
}
