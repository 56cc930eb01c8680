/*
 * This shows one upgrade model on a car by switching on the child of upgradesHolder whose name
 * holds the requested upgrade number and switching off every other child. It also records whether
 * that upgrade has a child named Cargo. The work runs as a coroutine so it can wait one frame at a
 * time until GameManager gives a game status. Cargo objects are switched on or off by matching
 * their names against string arrays, and in a Garage scene all cargo is hidden after the upgrade
 * is shown.
 */
using UnityEngine;
using System.Collections;

public class UpgradesPrefabManager : MonoBehaviour
{
    private GameStatus gameStatus;
    private GameObject[] carUpgrades;
    public Transform upgradesHolder;
    public GameObject[] cargoItmes;
    private bool hasCargo;

    public void UpdateUpgradesOnCar(int currentUpgrade)
    {
        StartCoroutine(InitializeUpgradePefabManager(currentUpgrade));
    }

    private IEnumerator InitializeUpgradePefabManager(int upgradeNumber)
    {
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        while (gameStatus == null)
        {
            gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
            yield return null;
        }
        int carNumber = -1;
        // The object's name must contain '_', or indexing [1] throws; "Car_3" gives 3, and text
        // that is not a number gives 0.
        int.TryParse(gameObject.name.Split('_')[1], out carNumber);
        hasCargo = false;



        for (int i = 0; i < upgradesHolder.childCount; i++)
        {
            int currentNumber = -1;
            // This reads the single character after "Upgrade0", so "Upgrade03" gives 3. Names
            // shorter than that make Substring throw, and a non-digit parses to 0, which then
            // matches upgrade 0.
            int.TryParse(upgradesHolder.GetChild(i).name.Substring("Upgrade0".Length, 1), out currentNumber);
            if (currentNumber == upgradeNumber)
            {
                for (int j = 0; j < upgradesHolder.GetChild(i).childCount; j++)
                {
                    // The search stops at the first child whose name contains "Cargo".
                    if (upgradesHolder.GetChild(i).GetChild(j).name.Contains("Cargo"))
                    {
                        hasCargo = true;
                        break;
                    }
                }
                upgradesHolder.GetChild(i).gameObject.SetActive(true);
                // loadedLevelName is the active scene's name, so any scene whose name contains
                // "Garage" hides the cargo.
                if (Application.loadedLevelName.Contains("Garage"))
                {
                    DisableAllCargos();
                }
            }
            else
            {
                upgradesHolder.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public bool HasCargoOnCurrentUpgrade()
    {
        return hasCargo;
    }

    public void EnableCargoOnCar(string[] _cargoItem)
    {
        for (int i = 0; i < cargoItmes.Length; i++)
        {
            // Names must match exactly, and items not listed are switched off, so the array
            // replaces the whole visible cargo set.
            if (System.Array.Exists(_cargoItem, element => element == cargoItmes[i].name))
            {
                cargoItmes[i].SetActive(true);
            }
            else
            {
                cargoItmes[i].SetActive(false);
            }
        }
    }

    public void DisableAllCargos()
    {
        for (int i = 0; i < cargoItmes.Length; i++)
        {
            cargoItmes[i].SetActive(false);
        }
    }

    public void DisableCargoOnCar(string[] _cargoItem)
    {
        for (int i = 0; i < cargoItmes.Length; i++)
        {
            // Every listed item is hidden, and the others keep their state.
            if (System.Array.Exists(_cargoItem, element => element == cargoItmes[i].name))
            {
                cargoItmes[i].SetActive(false);
            }
        }
    }
}
