/*
 * Unity calls its Start and Update hooks, whose bodies are empty.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{

	
	void Start ()
    {
	
	}
	
	
	void Update ()
    {
	
	}
}
