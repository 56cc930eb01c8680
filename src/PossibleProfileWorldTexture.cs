/*
 * Holds three Sprite references set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class PossibleProfileWorldTexture : MonoBehaviour {

	public  Sprite World0;
	public  Sprite World1;
	public Sprite World2;
}
