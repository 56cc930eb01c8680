/*
 * Unity component holding a truck's camera and engine properties.
 */
using UnityEngine;

public class TruckProperties : MonoBehaviour
{
	public CameraProperties cameraProperties;
	public EngineProperties engineProperties;
}
