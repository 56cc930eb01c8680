/*
 * Holds the player's state between screens: settings in savedProperties, a GeneralProperties
 * record, and the current slot's progress in gameProperties, a GameProperties record, both read
 * and written through the save manager. LoadGeneralProperties comes first, as it sets currentSave,
 * the slot that LoadGameProperties and SaveGameStatus then use. Most level methods without a level
 * argument act on selectedLevel, so it must be set before them. Setters change memory only;
 * storage changes in SaveGameStatus and in the Delete calls of ClearSave and ClearAllSave.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameStatus
{
	public enum Refill
	{
		selectLevel,
		addFuel,
		inGameInterface,
		playUpgrades,
		playLevel
	}

	public delegate void ApplyFuel();
	public event ApplyFuel onApplyFuel;
	public delegate void ApplyLevelSpecial();
	public event ApplyLevelSpecial onApplyLevelSpecial;

	public GeneralProperties savedProperties = new GeneralProperties();
	public bool isPc;
	public bool isLoggedXbox;
	public int currentSave;
	public Refill refill;
	public bool requestGeneralSave;
	public bool timeHasPassed;

	// Chosen data: 63 levels, 21 a world; the special levels are those with cars 7 to 10 (UnlockSpecial1..9 in order),
	// one checkpoint, last-hour and convoy level a world; a world opens with two stars a normal level before it.
	public int totalLevelsPerWorld = 21;
	public int nrOfTotalleveles = 62;
	public int totalStarsAllGame = 162;
	/// <summary>
	/// 36 is two stars for each of world 0's 18 normal levels (21 less 3 special ones); 72 is the
	/// same for worlds 0 and 1 together.
	/// </summary>
	public int totalStarsToUnlockWorld2 = 36;
	public int totalStarsToUnlockWorld3 = 72;
	/// <summary>
	/// Every seventh index from 6, three a world; beforeSpecialLevels holds each of them less one,
	/// the level just before.
	/// </summary>
	private int[] specialLevels = { 6, 13, 20, 27, 34, 41, 48, 55, 62 };
	private int[] beforeSpecialLevels = { 5, 12, 19, 26, 33, 40, 47, 54, 61 };
	private int[] checkPointsLevels = { 4, 29, 49 };
	private int[] lastHourDistribution = { 15, 36, 47 };
	private int[] convoiLevels = { 10, 38, 54 };
	/// <summary>
	/// AddFuel caps fuel at this value; SetFuel stores any value.
	/// </summary>
	private const int maxFuel = 5;

	private SaveManager saveManager;
	private GameProperties gameProperties = new GameProperties();
	private GameProperties initialProperties = new GameProperties();
	/// <summary>
	/// Index into gameProperties.levels that the level methods without a level argument act on; it
	/// starts at 0 and is in no saved record.
	/// </summary>
	private int selectedLevel;
	/// <summary>
	/// Interface and popup names are kept in memory only and are never saved.
	/// </summary>
	private string currentInterface, lastInterface, lastPopUp, lastInterfaceForIAP;

	public GameStatus()
	{
		// The save manager is taken once here, so GameManager must already provide it when
		// GameStatus is built.
		saveManager = Singleton<GameManager>.Instance.GetSaveManager();
	}

	public void TriggerApplyFuelEvent()
	{
		// The event is raised only when it has subscribers; with none, the call does nothing.
		if (onApplyFuel != null)
		{
			onApplyFuel();
		}
	}

	public void TriggerApplyLevelSpecialEvent()
	{
		if (onApplyLevelSpecial != null)
		{
			onApplyLevelSpecial();
		}
	}

	#region Saves

	public void LoadGeneralProperties()
	{
		// Reads the general record with the slot currently held, then takes currentSave from what
		// was read, so the slot chosen last is restored.
		savedProperties = saveManager.Load(currentSave);
		currentSave = savedProperties.currentSave;
	}

	public void LoadGameProperties()
	{
		// The cast picks the save manager's GameProperties form of Load. When isAllLocked is
		// false, every special level is unlocked and added to the done list, so a full unlock
		// survives a slot change or a reload.
		gameProperties = ((ISave<GameProperties>)saveManager).Load(currentSave);
		if (!savedProperties.isAllLocked)
		{
			SetLockedLevelSpecialStatus();
			SetDoneSpecialLevels();
		}
	}

	public void SaveGameStatus()
	{
		// Both records go to the slot in currentSave; requestGeneralSave is cleared because the
		// pending write is now done.
		saveManager.Save(gameProperties, currentSave);
		saveManager.Save(savedProperties, currentSave);
		requestGeneralSave = false;
	}

	public int GetCurrentSave()
	{
		return currentSave;
	}

	public void SetCurrentSave(int save)
	{
		currentSave = save;
		// The slot is also stored in savedProperties so the next SaveGameStatus and
		// LoadGeneralProperties keep it; the new slot's progress then replaces the old one in
		// memory, and unsaved progress of the old slot is dropped.
		savedProperties.currentSave = save;
		LoadGameProperties();
	}

	public void ClearSave(int save)
	{
		((ISave<GameProperties>)saveManager).Delete(save);
		// Only the slot in use is reloaded, so memory never holds progress from a deleted slot.
		if (save == currentSave)
		{
			LoadGameProperties();
		}
	}

	public void ClearAllSave()
	{
		((ISave<GeneralProperties>)saveManager).Delete(currentSave);
		LoadGeneralProperties();
		for (int i = 0; i < 3; i++)
		{
			ClearSave(i);
		}
	}

	public int GetTotalStars()
	{
		return gameProperties.totalStars;
	}

	public int GetTotalStars(int save)
	{
		// The slot in use answers from memory, including stars not yet saved; other slots are read
		// from storage.
		if (save == currentSave)
		{
			return GetTotalStars();
		}
		return ((ISave<GameProperties>)saveManager).Load(save).totalStars;
	}

	#endregion

	#region Settings

	public void SetMusicVolume(float volume)
	{
		savedProperties.musicVolume = volume;
	}

	public void SetFxVolume(float volume)
	{
		savedProperties.fxVolume = volume;
	}

	public bool GetCurrentControl()
	{
		return savedProperties.isSteeringWheel;
	}

	public void SetCurrentControl(bool isSteeringWheel)
	{
		savedProperties.isSteeringWheel = isSteeringWheel;
	}

	public bool GetVibrateStatus()
	{
		return savedProperties.vibrateOn;
	}

	public void SetVibrateStatus(bool vibrateOn)
	{
		savedProperties.vibrateOn = vibrateOn;
	}

	public void SetConsumableItems(int item)
	{
		// consumableItems has five entries, so item must be 0 to 4 or the increment throws.
		savedProperties.consumableItems[item]++;
	}

	public bool GetIsAllLocked()
	{
		return savedProperties.isAllLocked;
	}

	public void SetIsAllLocked(bool isAllLocked)
	{
		savedProperties.isAllLocked = isAllLocked;
	}

	public bool GetTutorialScreenState()
	{
		return gameProperties.showTutorial;
	}

	public void SetTutorialScreenState(bool showTutorial)
	{
		gameProperties.showTutorial = showTutorial;
	}

	public bool ShowStoryScreen(int world)
	{
		return gameProperties.worldCompleted[world];
	}

	public void SetStoryScreen(int world)
	{
		gameProperties.worldCompleted[world] = true;
	}

	#endregion

	#region Interfaces

	public string GetCurrentInterface()
	{
		return currentInterface;
	}

	public void SetCurrentInterface(string name)
	{
		currentInterface = name;
	}

	public string GetLastInterface()
	{
		return lastInterface;
	}

	public void SetLastInterface(string name)
	{
		lastInterface = name;
	}

	public string GetLastPopUp()
	{
		return lastPopUp;
	}

	public void SetLastPopUp(string name)
	{
		lastPopUp = name;
	}

	public string GetLastInterfaceForIAP()
	{
		return lastInterfaceForIAP;
	}

	public void SetLastInterfaceForIAP(string name)
	{
		lastInterfaceForIAP = name;
	}

	#endregion

	#region Coins and fuel

	public int GetTotalCoins()
	{
		return gameProperties.totalCoins;
	}

	public void SetTotalCoins(int coins)
	{
		gameProperties.totalCoins = coins;
	}

	public void AddCoins(int coins)
	{
		gameProperties.totalCoins += coins;
	}

	public int GetFuel()
	{
		return gameProperties.fuel;
	}

	public void SetFuel(int fuel)
	{
		gameProperties.fuel = fuel;
	}

	public void AddFuel(int fuel)
	{
		// Example: fuel 4 plus 3 gives 7, stored as 5. A negative amount is subtracted with no
		// lower bound.
		gameProperties.fuel = Mathf.Min(gameProperties.fuel + fuel, maxFuel);
	}

	#endregion

	#region Levels

	public int GetNumberOfLevelPerWorld()
	{
		return totalLevelsPerWorld;
	}

	public int GetCurrentWorld()
	{
		// Integer division by 21: level 20 is world 0, level 21 is world 1 and level 62 is world
		// 2.
		return gameProperties.currentLevel / totalLevelsPerWorld;
	}

	public int GetCurrentLevel()
	{
		return gameProperties.currentLevel;
	}

	public void SetCurrentLevel(int level)
	{
		gameProperties.currentLevel = level;
	}

	public int GetSelectedLevel()
	{
		return selectedLevel;
	}

	public void SetSelectedLevel(int level)
	{
		selectedLevel = level;
	}

	public Level GetLevelProperties()
	{
		return gameProperties.levels[selectedLevel];
	}

	public int GetCurrentLevelCar()
	{
		return GetLevelProperties().car;
	}

	public int GetCurrentLevelUpgrade()
	{
		return GetCurrentLevelUpgrade(selectedLevel);
	}

	public int GetCurrentLevelUpgrade(int level)
	{
		return gameProperties.levels[level].upgrade;
	}

	public bool GetLockedLevelStatus(int level)
	{
		return gameProperties.levels[level].locked;
	}

	public void SetLockedLevelStatus(bool locked, int level)
	{
		gameProperties.levels[level].locked = locked;
	}

	public bool GetDoneLevelStatus()
	{
		return GetDoneLevelStatus(selectedLevel);
	}

	public bool GetDoneLevelStatus(int level)
	{
		return gameProperties.levels[level].done;
	}

	public void SetDoneCurrentLevelStatus(bool done)
	{
		GetLevelProperties().done = done;
		// A finished special level is also recorded in the done list, without duplicates.
		if (done && specialLevels.Contains(selectedLevel))
		{
			SetDoneSpecialLevels(selectedLevel);
		}
	}

	public int GetStarsAchievedPerLevel(int level)
	{
		return gameProperties.levels[level].stars;
	}

	public void SetStarsAchievedPerLevel(int stars)
	{
		Level level = GetLevelProperties();
		// Only a better result counts. A level at 1 star given 3 adds 2 to totalStars and 1 to
		// levelsWith3Stars; 1 or less changes nothing, so each level is counted toward
		// levelsWith3Stars once.
		if (stars > level.stars)
		{
			gameProperties.totalStars += stars - level.stars;
			if (stars == 3)
			{
				gameProperties.levelsWith3Stars++;
			}
			level.stars = stars;
		}
	}

	public int GetTotalLevelsWith3Stars()
	{
		return gameProperties.levelsWith3Stars;
	}

	public int GetCoinsLevel()
	{
		return GetCoinsLevel(selectedLevel);
	}

	public int GetCoinsLevel(int level)
	{
		return gameProperties.levels[level].coins;
	}

	public int GetCoinsSpecialLevel(int level)
	{
		return GetCoinsLevel(level);
	}

	public int GetCoinsAchievedPerLevel()
	{
		return GetCoinsAchievedPerLevel(selectedLevel);
	}

	public int GetCoinsAchievedPerLevel(int level)
	{
		return gameProperties.levels[level].coinsAchieved;
	}

	public void SetCoinsAchievedPerLevel(int coins)
	{
		GetLevelProperties().coinsAchieved = coins;
	}

	// The house in a level's scene is built one stage a level of its world.
	public int GetlevelsHouse(int level)
	{
		return level % totalLevelsPerWorld;
	}

	/// <summary>
	/// The arrays themselves are returned, not copies, so a caller writing into one changes it here
	/// too; the same holds for the other array getters.
	/// </summary>
	public int[] GetCheckPointsLevels()
	{
		return checkPointsLevels;
	}

	public int[] GetLastHourDistribution()
	{
		return lastHourDistribution;
	}

	public int[] GetConvoiLevels()
	{
		return convoiLevels;
	}

	public int GetTotalConsecutiveWinLevels()
	{
		return gameProperties.consecutiveLevels;
	}

	public void SetTotalConsecutiveWinLevels(int levels)
	{
		gameProperties.consecutiveLevels = levels;
	}

	#endregion

	#region Special levels

	public int[] GetSpecialLevelsLevelSelect()
	{
		return specialLevels;
	}

	public int[] GetBeforeSpecialLevels()
	{
		return beforeSpecialLevels;
	}

	public List<int> GetDoneSpecialLevels()
	{
		return gameProperties.specialLevels;
	}

	// A special level once finished or bought can be unlocked again (by the timer).
	public List<int> GetUnlockedSpecialLevels()
	{
		// The same list as GetDoneSpecialLevels returns, so done and unlocked are one record.
		return gameProperties.specialLevels;
	}

	public void SetDoneSpecialLevels(int level)
	{
		if (!gameProperties.specialLevels.Contains(level))
		{
			gameProperties.specialLevels.Add(level);
		}
	}

	public void SetDoneSpecialLevels()
	{
		foreach (int level in specialLevels)
		{
			SetDoneSpecialLevels(level);
		}
	}

	public List<int> GetSpecialLevelsUnlockedFromInapps()
	{
		return gameProperties.specialLevelsUnlocked;
	}

	public void SetSpecialLevelsUnlockedFromInapps(int level)
	{
		if (!gameProperties.specialLevelsUnlocked.Contains(level))
		{
			gameProperties.specialLevelsUnlocked.Add(level);
		}
	}

	public bool[] GetLockedLevelSpecialStatus()
	{
		bool[] locked = new bool[specialLevels.Length];
		for (int i = 0; i < specialLevels.Length; i++)
		{
			// locked[i] belongs to specialLevels[i], so index 0 is level 6.
			locked[i] = gameProperties.levels[specialLevels[i]].locked;
		}
		return locked;
	}

	// Locking spares the special levels bought one by one.
	public void SetLockedLevelSpecialStatus(bool locked)
	{
		foreach (int level in specialLevels)
		{
			// Unlocking touches all nine levels; locking skips those in specialLevelsUnlocked, so
			// with locked true a bought level 13 stays open.
			if (!locked || !gameProperties.specialLevelsUnlocked.Contains(level))
			{
				gameProperties.levels[level].locked = locked;
			}
		}
	}

	public void SetLockedLevelSpecialStatus()
	{
		SetLockedLevelSpecialStatus(false);
	}

	#endregion

	#region Car

	public int[] GetAvailablePrices(int car)
	{
		return gameProperties.carUpgradePrices[car];
	}

	public void SetUpgradePrice(int upgrade, int price)
	{
		// The price is written for the car of the selected level, not for a car given by the
		// caller.
		gameProperties.carUpgradePrices[GetCurrentLevelCar()][upgrade] = price;
	}

	public float GetCarDamage(int car)
	{
		return gameProperties.carDamage[car];
	}

	public int GetTotalCarDamage()
	{
		return GetTotalCarDamage(GetCurrentLevelCar());
	}

	public int GetTotalCarDamage(int car)
	{
		// The cast drops the fraction: damage 2.9 gives 2.
		return (int)gameProperties.carDamage[car];
	}

	public int GetTotalHitCars()
	{
		return gameProperties.carHit;
	}

	public void SetTotalHitCars()
	{
		gameProperties.carHit++;
	}

	public int GetLevelsWithFullDamage()
	{
		return gameProperties.levelsWithFullDamage;
	}

	public void SetLevelsWithFullDamage()
	{
		gameProperties.levelsWithFullDamage++;
	}

	public CameraPropertiesSaves GetCameraProperties(int car)
	{
		// Car numbers start at 1 here, so car 1 is entry 0 and car 0 throws.
		return gameProperties.cameraPropertiesSaves[car - 1];
	}

	public CameraPropertiesSaves GetInitialCameraProperties(int car)
	{
		// initialProperties is only ever a new GameProperties, so this gives its starting values,
		// not saved ones.
		return initialProperties.cameraPropertiesSaves[car - 1];
	}

	public void SetCameraProperties(CameraPropertiesSaves saves, int car)
	{
		// A new object is stored, so later changes the caller makes to saves do not reach the
		// saved data.
		gameProperties.cameraPropertiesSaves[car - 1] = new CameraPropertiesSaves(saves.distance, saves.height, saves.rotation, saves.reverseDistance, saves.reverseHeight, saves.rotationReverse);
	}

	#endregion
}
