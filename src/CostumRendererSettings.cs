/*
 * Copies its inspector fields into the global RenderSettings every frame, so changes made
 * elsewhere are overwritten on the next frame. The integer fogStart is widened to a float
 * distance.
 */
using UnityEngine;

public class CostumRendererSettings : MonoBehaviour {

	public bool fog;
	public Color fogColor;
	public FogMode fogMode;
	public float fogDensity;
	public int fogStart;
	public float fogEnd;
	public Color ambientLight;
	public Material skyboxMaterial;
	public float haloStrength;
	public float flareStrength;
	public float flareStrengthSpeed;

	void Update () 
	{
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogMode = fogMode;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = fogStart;
		RenderSettings.fogEndDistance = fogEnd;
		RenderSettings.ambientLight = ambientLight;
		RenderSettings.skybox = skyboxMaterial;
		RenderSettings.haloStrength = haloStrength;
		RenderSettings.flareStrength = flareStrength;
		RenderSettings.flareFadeSpeed = flareStrengthSpeed;
	}	
}
