// Stand-in for the Atomizer effect plug-in (Atomizer, AtomizerEffect, Smolder): the particle renderer is not rebuilt.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AtomizerEffect
{
	public string tag;
	public readonly List<AtomizerEffect> combined = new List<AtomizerEffect>();

	public AtomizerEffect Combine(AtomizerEffect other)
	{
		combined.Add(other);
		return this;
	}
}

public class Smolder : AtomizerEffect
{
	public Color32 SmolderColour;
	public Color32 BurntColour;
	public Color32 EndColour;
	public float SmolderDuration;
	public float BurntDuration;
	public float Smoothness;
	public float DispersionForce;
	public float SmolderSpeed;
}

public static class Atomizer
{
	public static AtomizerEffect CreateEffect()
	{
		return new AtomizerEffect();
	}

	// The effect renderer is not rebuilt: the effect is over at once, so onFinish runs once, now.
	public static void Atomize(GameObject target, AtomizerEffect effect, Action onFinish)
	{
		if (onFinish != null) onFinish();
	}

	public static List<Renderer> GetRenderers(GameObject target)
	{
		List<Renderer> renderers = new List<Renderer>();
		foreach (Component c in target.GetComponentsInChildren(typeof(Renderer))) renderers.Add((Renderer)c);
		return renderers;
	}
}
