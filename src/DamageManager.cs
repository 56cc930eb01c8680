/*
 * Turns the HUD life needle by Z rotation in proportion to car damage; this is a plain class, so
 * its owner must call InitalizareStart. It draws the stored damage once, then redraws on each
 * damage event.
 */
using UnityEngine;

public class DamageManager
{   
    private CarManager carManager;

    private Transform damageBar;
    
	private int totalDamage;

    private float currentDamage;

    private float initalPosition;

    private float totalRotation = 180.0f;    

    public void InitalizareStart ()
    {
		if (Singleton<LevelManager>.Instance.playerGo != null)
        {
            carManager = Singleton<LevelManager>.Instance.playerGo.GetComponent<CarManager> ();
        }
		
    	damageBar = GameObject.Find ("HUD_Life").transform;

        // The needle's scene rotation is the full-damage end of a 180-degree sweep.
        initalPosition = damageBar.eulerAngles.z;

		totalDamage = carManager.totalDamage;
		currentDamage = Singleton<GameManager>.Instance.GetGameStatus().GetCarDamage(Singleton<LevelManager>.Instance.currentCar);
		CheckDamage ();

        carManager.onApplyDamage += CalculateDamage;
    }

    private void CalculateDamage (float damage)
    {
        currentDamage = damage;
        CheckDamage ();
    } 

    private void CheckDamage ()
    {
        // With an initial angle of 180 and totalDamage 100, zero damage gives 0 and 50 damage
        // gives 90; full damage returns to the initial angle.
        float rot = (totalRotation * currentDamage / totalDamage) - (totalRotation - initalPosition);

        damageBar.eulerAngles = new Vector3 (damageBar.eulerAngles.x, damageBar.eulerAngles.y, rot);
    }  
}
