/*
 * Stops the terrain's grass from waving while the Pause Controller reports a pause, and restores
 * the waving once the pause ends.
 */
using System;
using UnityEngine;
using WelnoVan;

[Serializable]
public class MyTerrain : MonoBehaviour
{
	private Terrain terrain;
	private PauseController pauseController;
	private bool paused;
	
	public virtual void Start()
	{
		terrain = (Terrain)GetComponent(typeof(Terrain));
		terrain.terrainData.wavingGrassStrength = 0.5f;
		pauseController = (PauseController)GameObject.Find("/Pause Controller").GetComponent(typeof(PauseController));
	}

	public virtual void Update()
	{
		// The waving strength itself acts as the paused flag: below 0.1 counts as paused. PauseON
		// (0) and PauseOFF (0.5) therefore run only once per change, not every frame.
		paused = terrain.terrainData.wavingGrassStrength < 0.1f;
		
		if (pauseController.activatePause && !paused){
			PauseON();
		}
		if (!pauseController.activatePause && paused){
			PauseOFF();
		}
	}

	public virtual void PauseON()
	{
		terrain.terrainData.wavingGrassStrength = 0f;	
	}

	public virtual void PauseOFF()
	{
		terrain.terrainData.wavingGrassStrength = 0.5f;	
	}
}
