/*
 * Holds three GameObject references set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class PossibleLevelHolderTextures : MonoBehaviour {

	public  GameObject levelWorld0Holder;
	public  GameObject levelWorld1Holder;
	public  GameObject levelWorld2Holder;
}
