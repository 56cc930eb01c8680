/*
 * Shows remaining life as the bar's X scale, starting at 1. Time drains it so that a full level
 * time removes half, and each hit removes a share of the other half. Below 0.05 it clamps and
 * fails the level. While the game is not started, it broadcasts the current scale every frame as
 * the star value.
 */
using UnityEngine;

public class DamageBar : MonoBehaviour
{
    public delegate void ApplyStars (float calculateStars);
    public event ApplyStars onApplyStars; 
    
	private float minusScaleTime;

    private float totalScale;

    private float minusScaleDamage;

    private CarManager carManager;

    private GameStatus gameStatus;

    private float levelTime;

    private int totalDamage;
 
    public void TriggerApplyStarsEvent (float calculateStars)
    {
        if (onApplyStars != null)
        {
            onApplyStars (calculateStars);
        }
    }

    void Start ()
    {       
        totalScale = 1.0f;

        gameStatus = Singleton<GameManager>.Instance.GetGameStatus ();

        levelTime = Singleton<LevelManager>.Instance.timeLevel;

        // For example, a 60-second level drains 1/120 per second, which is 0.5 after 60 seconds.
        minusScaleTime = 1.0f / (levelTime * 2);

        if (Singleton<LevelManager>.Instance.playerGo != null)
        {
            carManager = Singleton<LevelManager>.Instance.playerGo.GetComponent<CarManager> ();
        }

        carManager.onApplyHit += CheckDamage;

        totalDamage = gameStatus.GetTotalCarDamage(Singleton<LevelManager>.Instance.currentCar);
    }

    void Update ()
    {       
        if (Singleton<LevelManager>.Instance.startGame)
        {
            if (!Singleton<LevelManager>.Instance.timeManager.GetPause ())
            {
                CheckTime ();

                gameObject.transform.localScale = new Vector3 (totalScale, 1.0f, 1.0f);

                CheckStatusBar();

                if (totalScale < 0.05f)
                {
                    totalScale = 0.05f;

                    carManager.TriggerLevelFailedEvent ();
                }
            }
        }

        // Runs every frame while the game is not started, so subscribers receive the star value
        // repeatedly.
        if(!Singleton<LevelManager>.Instance.startGame)
        {
            TriggerApplyStarsEvent (totalScale);
        }
    }

    private void CheckStatusBar ()
    {
        if (totalScale <= 0.0f)
        {
            
        }
    }

    private void CheckTime ()
    {
        totalScale -= minusScaleTime * Time.deltaTime;
    }    

    /// <summary>
    /// Subtracts in proportion to the car's current damage: with totalDamage 10 and currentDamage
    /// 2, it takes 0.1 off the bar.
    /// </summary>
    private void CheckDamage ()
    {
        totalScale = totalScale - ((0.5f/totalDamage) * carManager.currentDamage);
    }
}
