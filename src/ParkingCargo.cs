/*
 * Keeps a set of cargo objects, switched on or off together and listed by name; pickUpCargo is an
 * inspector flag. An empty array gives an empty name list.
 */
using UnityEngine;

public class ParkingCargo : MonoBehaviour
{
	public bool pickUpCargo;
	public GameObject[] cargo;

	public string[] GetCargoName()
	{
		string[] names = new string[cargo.Length];
		for(int i = 0; i < cargo.Length; i++)
		{
			names[i] = cargo[i].name;
		}
		return names;
	}

	public void EnableObjects()
	{
		for(int i = 0; i < cargo.Length; i++)
		{
			cargo[i].SetActive(true);
		}
	}

	public void DisableObjects()
	{
		for(int i = 0; i < cargo.Length; i++)
		{
			cargo[i].SetActive(false);
		}
	}
}
