/*
 * Stores the GUI and popup cameras given at startup, finds the remaining scene camera on demand,
 * and reports screen size and aspect.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	
	public static Camera guiCamera;
	public static Camera popupCamera;
	private static Camera sceneCamera;
	

	public static void InitiateAllCameras(Camera _guiCamera, Camera _popupCamera)
	{
		// A missing camera is logged but still stored as null.
		if (_guiCamera == null)
		{
			Debug.LogError("Gui Camera not found");
		}

		if(_popupCamera==null)
		{
			Debug.LogError("Popup Camera not found");
		}
	
		guiCamera = _guiCamera;
		popupCamera = _popupCamera;
	}
	
	public static Camera GetSceneCamera()
	{
		// The result is cached. A destroyed camera compares equal to null in Unity, so the search
		// runs again after a scene change. The loop keeps the last camera that is neither the GUI
		// nor the popup camera.
		if (sceneCamera == null)
		{
			int nrOfCameras = Camera.allCameras.Length;
			if(nrOfCameras>3)
			{
				Debug.LogWarning("There are more cameras in the scenes than should usually be");
			}
			foreach( Camera camera in Camera.allCameras )
			{
				if(camera != guiCamera && camera != popupCamera)
				{
					sceneCamera = camera;
				}
			}
		}
		if (sceneCamera == null)
		{
			Debug.LogError("No scene camera available");
		}
		return sceneCamera;
	}
	
	public static void SetCameraStatus(Camera _camera, bool active)
	{
		_camera.enabled = active;
	}
	
	public static bool GetCameraStatus(Camera _camera)
	{
		return _camera.enabled;
	}
	
	public static Vector2 GetScreenResolution()
	{
		return new Vector2(Screen.width, Screen.height);
	}
	
	public static float GetAspectRatio()
	{
		// The cast forces float division: 1920/1080 gives 1.78 rather than 1.
		return (float) Screen.width/ Screen.height;
	}
}
