/*
 * Holds four Sprite references set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class PossibleWorldTextures : MonoBehaviour
{

	public Sprite currentTexture;
	public Sprite doneTexture;	
	public Sprite selectedTexture;	
	public Sprite lockedTexture;
}
