/*
 * Each frame, makes this transform follow a WheelCollider's rotation and steer angle, plus an
 * accumulated spin.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	private float RotationValue = 0.0f;
 
	void  Start () {
 
	}
	
	void Update () {
 
	    transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
	    // rpm × 6 is degrees per second, since 360 / 60 = 6.
	    RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	}

}
