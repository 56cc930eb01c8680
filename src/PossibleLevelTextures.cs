/*
 * Sprites set in the inspector for the done, available, selected, locked and special level states;
 * no behaviour.
 */
using UnityEngine;

public class PossibleLevelTextures : MonoBehaviour
{
	public Sprite doneTexture;
	public Sprite availableTexture;
	public Sprite selectedTexture;
	public Sprite lockedTexture;
	public Sprite specialTexture;
	public Sprite specialTextureUnlocked;
	public Sprite specialTextureSelected;
}
