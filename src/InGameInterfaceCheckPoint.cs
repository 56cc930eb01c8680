/*
 * In-game checkpoint display. It finds the objects named 30Seconds, TimeHolder and Packages,
 * records where 30Seconds starts, hides it, and refreshes the package count text every frame.
 */
using UnityEngine;
using Vectrosity;

public class InGameInterfaceCheckPoint : InGameInterfaceController {

	private GameObject extraTime;
	private Transform timeHolder;
	private Vector3 extraTimePosition;
	private TextMesh packages;
	

	public override void Start () 
	{
		base.Start();
		extraTime = GameObject.Find("30Seconds").gameObject;
		timeHolder = GameObject.Find("TimeHolder").transform;
		packages = GameObject.Find("Packages").GetComponent<TextMesh>();
		packages.text = " " + LevelManager.Instance.doneParkings;
		// The start position is copied before hiding, and Vector3 is a value type, so later moves
		// don't change the stored value.
		extraTimePosition = new Vector3 (extraTime.transform.position.x, extraTime.transform.position.y, extraTime.transform.position.z);
		extraTime.SetActive(false);
	
	}

	public override void Update ()
	{
		base.Update();

		// Any error while reading the parking count is swallowed, leaving the last text shown.
		try
		{
			packages.text = " " + LevelManager.Instance.doneParkings;
		}
		catch{}
		
	}

	public GameObject GetExtraTime ()
	{
		return extraTime;
	}

	public Transform GetTimeHolder () 
	{
		return timeHolder;
	}

	public Vector3 GetExtraTimePosition ()
	{
		return extraTimePosition;
	}

	
}
