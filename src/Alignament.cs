/*
 * Keeps this object's x pinned to one screen corner of a GUI or popup camera taken from
 * CameraManager. Start removes any Animator on the object and starts Arrange. Arrange waits frame
 * by frame until the chosen camera exists, then places the object once. Update repeats the same
 * placement every frame, so the object follows screen or camera changes. Both move only x and
 * leave y and z as set. ArrangeOffline instead uses a corner of a given resolution and sets all
 * three coordinates.
 */
using UnityEngine;
using System.Collections;

public class Alignament : MonoBehaviour {
	
	/// <summary>
	/// Selects which corner's x is used; a value other than the four handled here leaves the
	/// position unchanged.
	/// </summary>
	public AlignPosition positon;
	/// <summary>
	/// True picks CameraManager.popupCamera, false picks CameraManager.guiCamera.
	/// </summary>
	public bool isPopUp;
	public bool showSettings;
	[HideInInspector]
	public Camera _camera;
	void  Start () {
	    if(gameObject.GetComponent<Animator>())
		{
		    Destroy(gameObject.GetComponent<Animator>());
		}
		
		StartCoroutine(Arrange());
	}
	
	/// <summary>
	/// The camera is fetched again each frame, and while it is null the method returns before
	/// touching the transform.
	/// </summary>
	void  Update () {

	   if(isPopUp)
	   {
	   		_camera = CameraManager.popupCamera;
	   }
	   else
	   {
	   		_camera = CameraManager.guiCamera;
	   }
		if(_camera == null)
		{
			return;
		}
		if(positon == AlignPosition.BottomLeft)
		{
			// The z passed is minus the camera's z, so the point lies that far in front of the
			// camera: with the camera at z = -10 it is 10 units away, the z = 0 plane for a camera
			// looking along +z.
			Vector3 newBottomLeftSidePosition = _camera.ScreenToWorldPoint(new Vector3(0f , 0f , -_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newBottomLeftSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
		if(positon == AlignPosition.BottomRight)
		{
			Vector3 newBottomRightSidePosition = _camera.ScreenToWorldPoint(new Vector3(Screen.width , 0f , -_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newBottomRightSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
		if(positon == AlignPosition.TopLeft)
		{
			Vector3 newTopLeftSidePosition = _camera.ScreenToWorldPoint(new Vector3( 0f , Screen.height ,-_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newTopLeftSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
		if(positon == AlignPosition.TopRight)
		{
			Vector3 newTopRightSidePosition = _camera.ScreenToWorldPoint(new Vector3(Screen.width , Screen.height , -_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newTopRightSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
	}

	/// <summary>
	/// Yields one frame at a time until the camera exists, so placement still happens when this
	/// runs before CameraManager has assigned it.
	/// </summary>
	public IEnumerator Arrange()
	{

		if(isPopUp)
		{
			while(CameraManager.popupCamera == null)
			{
				yield return null;
			}
			_camera = CameraManager.popupCamera;
		}
		else
		{
			while(CameraManager.guiCamera == null)
			{
				yield return null;
			}
			_camera = CameraManager.guiCamera;
		}


		if(positon == AlignPosition.BottomLeft)
		{
			Vector3 newBottomLeftSidePosition = _camera.ScreenToWorldPoint(new Vector3(0f , 0f , -_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newBottomLeftSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
		if(positon == AlignPosition.BottomRight)
		{
			Vector3 newBottomRightSidePosition = _camera.ScreenToWorldPoint(new Vector3(Screen.width , 0f , -_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newBottomRightSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
		if(positon == AlignPosition.TopLeft)
		{
			Vector3 newTopLeftSidePosition = _camera.ScreenToWorldPoint(new Vector3( 0f , Screen.height ,-_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newTopLeftSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
		if(positon == AlignPosition.TopRight)
		{
			Vector3 newTopRightSidePosition = _camera.ScreenToWorldPoint(new Vector3(Screen.width , Screen.height , -_camera.transform.position.z));
			this.gameObject.transform.position = new Vector3(newTopRightSidePosition.x , this.gameObject.transform.position.y , this.gameObject.transform.position.z);
		}
	}
	
	/// <summary>
	/// Uses _camera as it stands, so Arrange, Update or the caller must already have set it.
	/// Corners come from resolution rather than Screen size, and the whole position is replaced.
	/// Update replaces x again on the next frame with the real screen's corner and leaves y and z.
	/// </summary>
	public void ArrangeOffline (Vector2 resolution)
	{
		if(positon == AlignPosition.BottomLeft)
		{
			Vector3 newBottomLeftSidePosition = _camera.ScreenToWorldPoint(new Vector3(0f , 0 , -_camera.transform.position.z));
			this.gameObject.transform.position = newBottomLeftSidePosition;
		}
		if(positon == AlignPosition.BottomRight)
		{
			Vector3 newBottomRightSidePosition = _camera.ScreenToWorldPoint(new Vector3(resolution.x , 0f , -_camera.transform.position.z));
			this.gameObject.transform.position = newBottomRightSidePosition;
		}
		if(positon == AlignPosition.TopLeft)
		{
			Vector3 newTopLeftSidePosition = _camera.ScreenToWorldPoint(new Vector3( 0f , resolution.y ,-_camera.transform.position.z));
			this.gameObject.transform.position = newTopLeftSidePosition;
		}
		if(positon == AlignPosition.TopRight)
		{
			Vector3 newTopRightSidePosition = _camera.ScreenToWorldPoint(new Vector3(resolution.x , resolution.y , -_camera.transform.position.z));
			print ("newLeftSidePosition" + newTopRightSidePosition);
			this.gameObject.transform.position = newTopRightSidePosition;
		}
	}
}
