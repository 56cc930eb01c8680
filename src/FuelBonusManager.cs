/*
 * Once a second, asks ReplayBonusManager with 30 and the current save slot's fuel key how many
 * fuels are due. If any are due, it resets that timer, adds them and fires the fuel event.
 */
using UnityEngine;

public class FuelBonusManager : MonoBehaviour {

	int nrOfFuels;
	// Use this for initialization
	void Start () {
		// CheckTime is called by name, so renaming it silently stops the timer.
		InvokeRepeating("CheckTime", 0, 1f);
	}
	
	void CheckTime()
	{
		nrOfFuels = ReplayBonusManager.HasTimePassed(30,ReplayBonusManager.saveNameFuel[GameManager.Instance.GetGameStatus().currentSave]);

		if(nrOfFuels>0)
		{
			Debug.Log("aaaaaa");
			ReplayBonusManager.SaveTime(ReplayBonusManager.saveNameFuel[GameManager.Instance.GetGameStatus().currentSave]);
			GameManager.Instance.GetGameStatus().AddFuel(nrOfFuels);
			GameManager.Instance.GetGameStatus().TriggerApplyFuelEvent();
		}
	}
}
