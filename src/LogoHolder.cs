/*
 * Holds two logo objects set in the inspector and has no behaviour.
 */
using UnityEngine;

public class LogoHolder : MonoBehaviour
{
	public GameObject logo;
	public GameObject troopersLogo;
}
