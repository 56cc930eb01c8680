/*
 * Once a second, this asks ReplayBonusManager whether the special-level wait has passed and, the
 * first time it has, may unlock one finished special level. The timeHasPassed flag on the shared
 * GameStatus from GameManager makes the unlock run once. Before picking a level, it checks whether
 * a finished special level is already unlocked without an in-app purchase. Only if none is found
 * does it unlock a random finished level and raise the level-special event.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialLevelsManager : MonoBehaviour
{
    private int timeToUnlock;
    private int levelToUnlock;
    private GameStatus gameStatus;
    private bool iHaveASpecialLevel;
    private List<int> specialLevels = new List<int>();

    void Start()
    {
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        // A first delay of 0 and a repeat of 1 run CheckTime at once and then every second.
        InvokeRepeating("CheckTime", 0, 1);
    }

    private void CheckTime()
    {
        // Only a result greater than zero counts as the wait having passed.
        timeToUnlock = ReplayBonusManager.HasTimePassed(20, ReplayBonusManager.saveNameSpecialLevels);
        if (timeToUnlock > 0 && !gameStatus.timeHasPassed)
        {
            // The flag is set before any other work, so later ticks skip this whole block even if
            // nothing gets unlocked.
            gameStatus.timeHasPassed = true;
            specialLevels = gameStatus.GetDoneSpecialLevels();
            if (specialLevels.Count != 0)
            {
                for (int i = 0; i < gameStatus.GetDoneSpecialLevels().Count; i++)
                {
                    if (!gameStatus.GetLockedLevelStatus(specialLevels[i]) && !gameStatus.GetSpecialLevelsUnlockedFromInapps().Contains(specialLevels[i]))
                    {
                        iHaveASpecialLevel = true;
                        break;
                    }
                }
                if (!iHaveASpecialLevel)
                {

                    Debug.Log("timeToUnlockSomething");
                    // The int overload of Random.Range leaves out the upper bound, so with 3
                    // finished levels the index is 0, 1 or 2.
                    levelToUnlock = Random.Range(0, specialLevels.Count);
                    int attempts = 100;
                    // The pick only happens when more levels are finished than were unlocked by
                    // in-app purchase.
                    if (specialLevels.Count > gameStatus.GetSpecialLevelsUnlockedFromInapps().Count)
                    {
                        while (gameStatus.GetSpecialLevelsUnlockedFromInapps().Contains(gameStatus.GetUnlockedSpecialLevels()[levelToUnlock]) && attempts > 0)
                        {
                            levelToUnlock = Random.Range(0, specialLevels.Count);
                            attempts--;
                        }
                        // The value stored at the chosen index is passed as the level to unlock,
                        // not the index itself.
                        gameStatus.SetLockedLevelStatus(false, specialLevels[levelToUnlock]);
                        gameStatus.TriggerApplyLevelSpecialEvent();
                    }
                }
            }
        }
    }
}
