/*
 * Static helpers for the device activity indicator, for platform and touch detection, and for
 * converting points between world and screen space.
 */
using UnityEngine;

using Vectrosity;


public class GeneralFunctions : MonoBehaviour {

	public static void StartLoadingIndicator ()
	{
		Handheld.StartActivityIndicator();
	}

	public static void StopLoadingIndicator ()
	{
		Handheld.StopActivityIndicator();
	}

	/// <summary>
	/// Determines whether this instance is mobile and has a touch perimeter.
	/// </summary>
	/// <returns><c>true</c> if this instance is mobile; otherwise, <c>false</c>.</returns>
	public static bool IsMobile ()
	{
		// Returns true on Android, iPhone or Windows Phone players. In the Mac or Windows editor
		// it returns true only while at least one touch is active.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player)
		{
			return true;
		}
		else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(Input.touchCount != 0)
			{
				return true;
			}
		}
		return false;
		
	}

	/// <summary>
	/// Decides by device type: desktop gives false and handheld gives true. An unknown type falls
	/// back to the mobile-platform check, and any other type gives false.
	/// </summary>
	public static bool HasTouch ()
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return false;
		}
		else if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			return true;
		}
		else if(SystemInfo.deviceType == DeviceType.Unknown)
		{
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player)
			{
				return true;
			}
			else 
			{
				return false;
			}
		}
		return false;
	}

	public static Vector2 WorldToScreen(Vector3 point3D, Camera _camera)
	{
		// The cast drops the depth component and keeps only the screen x and y.
		return (Vector2)_camera.WorldToScreenPoint(point3D);
	}

	public static Vector3 ScreenToWorld(Vector2 point2D, Camera _camera)
	{
		// Uses the negated camera z as depth, which lands on the world plane z = 0 for an
		// unrotated camera; for example, a camera at z -10 gives a depth of 10.
		return _camera.ScreenToWorldPoint(new Vector3(point2D.x,point2D.y, -_camera.transform.position.z));
	}

}
