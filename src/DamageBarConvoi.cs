/*
 * Shrinks a bar as crashes add up in convoy levels, allowing three crashes before failure. The
 * width is 1 minus damage divided by 3. At 0.05 or below it clamps and fails the level.
 */
using UnityEngine;

public class DamageBarConvoi : MonoBehaviour
{  
    private float totalScale;
    
    internal float nrOfCrashes;

    private float minusScaleDamage;

    private CarManager carManager;

    private GameStatus gameStatus;

    private int nrOfTotalCrashes = 3;

	private int totalDamage;
  
    void Start ()
    {      
        totalScale = 1.0f;
		
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus ();

        if (Singleton<LevelManager>.Instance.playerGo != null)
        {
            carManager = Singleton<LevelManager>.Instance.playerGo.GetComponent<CarManager> ();
        }

        carManager.onApplyDamageConvoi += CheckDamage;
    }

    /// <summary>
    /// The damage value is used as the crash count: 1 gives about 0.667, and 3 gives 0, which is
    /// clamped to 0.05 and fails the level.
    /// </summary>
    private void CheckDamage (float damage)
    {
        nrOfCrashes = damage;

        totalScale = 1.0f - damage / nrOfTotalCrashes;

        Debug.Log("damage"+damage+"nrOfTotalCrashes"+nrOfTotalCrashes);

        Debug.Log("totalScale"+totalScale);

        if (totalScale < 0.05f)
        {
            totalScale = 0.05f;

            carManager.TriggerLevelFailedEvent ();
        }

        gameObject.transform.localScale = new Vector3 (totalScale, 1.0f, 1.0f);
    }
}
