// The game's MainScript for its island levels: characters of the level, victory/defeat, control and suns taken.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds the island levels' characters, outcome queries and suns taken to the level controller it
/// extends. Every character lookup goes through At, so a missing array or an out-of-range index
/// gives null instead of throwing. Control is given only after Start has run and while neither
/// victoria nor derrota is set; ResetLevel clears both flags but leaves started as it is. Selecting
/// a character also points this object's SmoothFollow2D at it, and selecting null clears that
/// target.
/// </summary>
[Serializable]
public class IslaBombaScript : MainScript
{
	public int rapida;
	public bool versionFeria;
	/// <summary>A purchase: nothing here sets it.</summary>
	public bool fullVersion;
	public bool started;
	/// <summary>A MOGA pad; none on this host.</summary>
	public bool mogaConnected;
	public int numeroJugadores = 1;
	public int bombasRestantes;

	public GameObject[] rabbits;
	public GameObject[] bombas;
	public GameObject[] penguins;
	public GameObject[] turtles;

	public List<string> solesCogidos = new List<string>();

	public virtual void Start()
	{
		started = true;
	}

	private static GameObject At(GameObject[] list, int i)
	{
		return list != null && i >= 0 && i < list.Length ? list[i] : null;
	}

	public virtual GameObject GetRabbit(int i) { return At(rabbits, i); }

	public virtual GameObject GetBomba(int i) { return At(bombas, i); }

	public virtual GameObject GetPenguin(int i) { return At(penguins, i); }

	public virtual GameObject GetTurtle(int i) { return At(turtles, i); }

	public virtual void Victoria()
	{
		victoria = true;
	}

	public virtual bool GetVictoria()
	{
		return victoria;
	}

	public virtual bool GetDerrota()
	{
		return derrota;
	}

	public virtual bool GetControl()
	{
		return started && !victoria && !derrota;
	}

	public virtual int GetLevel()
	{
		return level;
	}

	public virtual void SetSelectedCharacter(GameObject go)
	{
		selectedCharacter = go;
		SmoothFollow2D follow = Follow();
		if (follow != null) follow.SetTarget(go != null ? go.transform : null);
	}

	public virtual void CogeSol(string name)
	{
		// Names are not checked for duplicates, so a sun taken twice is listed twice.
		solesCogidos.Add(name);
	}
}
