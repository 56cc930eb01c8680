/*
 * Freezes the GarageCamHolder state of this object's legacy Animation by zeroing its speed.
 */
using UnityEngine;

public class UpgradeAnimationEvents : MonoBehaviour
{		
	public void StopAnimation()
	{
		this.animation["GarageCamHolder"].speed = 0f;
	}	
}
