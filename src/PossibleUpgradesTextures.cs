/*
 * Holds four Sprite references set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class PossibleUpgradesTextures : MonoBehaviour {

	public Sprite defaultTexture;
	public Sprite selectedTexture;
	public Sprite buyTexture;
	public Sprite unavailableTexture;
}
