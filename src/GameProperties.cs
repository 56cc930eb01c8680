/*
 * Holds the saved game state in one serializable object: progress counters, the player's current
 * choices, and default tables for car damage, upgrade prices, camera presets and levels. The class
 * has no methods, so it keeps no invariants of its own; other code reads and writes the public
 * fields directly. Every field starts at its initializer, so a new instance is a fresh game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks the class so serializers such as Unity's can store its public fields together.
/// </summary>
[Serializable]
public class GameProperties
{
	/// <summary>
	/// These six progress counters start at zero; nothing in this class changes them.
	/// </summary>
	public int totalCoins;
	public int levelsWith3Stars;
	public int consecutiveLevels;
	public int carHit;
	public int levelsWithFullDamage;
	public int totalStars;

	/// <summary>
	/// Starts at 0, as does every counter above.
	/// </summary>
	public int currentLevel;
	/// <summary>
	/// Starts true, so a fresh instance begins with the tutorial on.
	/// </summary>
	public bool showTutorial = true;

	/// <summary>
	/// The current car starts at 1, not 0. Fuel starts at 5.
	/// </summary>
	public int currentCar = 1;
	public int fuel = 5;
	/// <summary>
	/// Starts as an empty list, not null, so code can call Add or Contains on a fresh instance
	/// without a null check.
	/// </summary>
	public List<int> specialLevels = new List<int>();
	/// <summary>
	/// Has eleven entries: index 0 is 0, indices 1 to 6 are 40, and indices 7 to 10 are 7.
	/// </summary>
	public float[] carDamage = { 0f, 40f, 40f, 40f, 40f, 40f, 40f, 7f, 7f, 7f, 7f };
	/// <summary>
	/// Has three flags, and C# sets each one to false.
	/// </summary>
	public bool[] worldCompleted = new bool[3];
	/// <summary>
	/// Starts as an empty list, not null, like specialLevels.
	/// </summary>
	public List<int> specialLevelsUnlocked = new List<int>();

	/// <summary>
	/// Ten presets, numbered 1 to 10 by their trailing comments, so a 0-based index is one less
	/// than that number. For example, preset 10 is at index 9. The last preset also differs from
	/// the others, with 184 as its third argument and a nonzero sixth argument.
	/// </summary>
	public CameraPropertiesSaves[] cameraPropertiesSaves = {
		new CameraPropertiesSaves(13f, 6.3f, 180f, 10.43f, 5.05f, 0), //1
		new CameraPropertiesSaves(13f, 7f, 180f, 8.4f, 4f, 0), //2
		new CameraPropertiesSaves(13f, 9f, 180f, 12.3f, 7.7f, 0), //3
		new CameraPropertiesSaves(9.19f, 7f, 180f, 15f, 6.1f, 0), //4
		new CameraPropertiesSaves(16f, 9.2f, 180f, 8.79f, 6.54f, 0), //5
		new CameraPropertiesSaves(20.53f, 8.9f, 180f, 11.95f, 5f, 0), //6
		new CameraPropertiesSaves(9.8f, 6.3f, 180f, 12.11f, 4.8f, 0), //7
		new CameraPropertiesSaves(11.76f, 7.88f, 180f, 11.55f, 4f, 0), //8
		new CameraPropertiesSaves(10f, 7f, 180f, 11.5f, 4f, 0), //9
		new CameraPropertiesSaves(48f, 14f, 184f, 21.5f, 7f, 2.6f), // 10
	};

	/// <summary>
	/// Has ten rows of three prices each, and the first price in every row is 0.
	/// </summary>
	public int[][] carUpgradePrices = {
		new int[] {0, 0, 0},
		new int[] {0, 1000, 3000},
		new int[] {0, 3500, 4000},
		new int[] {0, 6000, 7000},
		new int[] {0, 8000, 10000},
		new int[] {0, 13000, 15000},
		new int[] {0, 18000, 25000},
		new int[] {0, 77, 777},
		new int[] {0, 88, 888},
		new int[] {0, 99, 999}
	};

	/// <summary>
	/// Has 63 entries, named "Level1" to "Level63" in order, so the entry at index i is named
	/// "Level" plus i+1. For example, index 13 is "Level14". The eighth constructor argument is
	/// false only for the first entry. The fourth argument ranges from 1 to 10.
	/// </summary>
	public Level[] levels = {
		new Level (110f, 800, "Level1", 1, 0, 0, 0, false, false),
		new Level (60f, 1200, "Level2", 1, 0, 0, 0, true, false),
		new Level (100f, 1500, "Level3", 1, 0, 0, 0, true, false),
		new Level (120f, 900, "Level4", 1, 1, 0, 0, true, false),
		new Level (200f, 1050, "Level5", 1, 1, 0, 0, true, false),
		new Level (200f, 1300, "Level6", 1, 1, 0, 0, true, false),
		new Level (80f, 240, "Level7", 9, 0, 0, 0, true, false),
		new Level (120f, 900, "Level8", 1, 2, 0, 0, true, false),
		new Level (100f, 800, "Level9", 1, 2, 0, 0, true, false),
		new Level (110f, 850, "Level10", 1, 2, 0, 0, true, false),
		new Level (180f, 1000, "Level11", 2, 0, 0, 0, true, false),
		new Level (80f, 700, "Level12", 2, 0, 0, 0, true, false),
		new Level (100f, 900, "Level13", 2, 0, 0, 0, true, false),
		new Level (55f, 170, "Level14", 8, 0, 0, 0, true, false),
		new Level (210f, 300, "Level15", 2, 1, 0, 0, true, false),
		new Level (260f, 400, "Level16", 2, 1, 0, 0, true, false),
		new Level (100f, 500, "Level17", 2, 1, 0, 0, true, false),
		new Level (80f, 750, "Level18", 2, 2, 0, 0, true, false),
		new Level (144f, 700, "Level19", 2, 2, 0, 0, true, false),
		new Level (100f, 250, "Level20", 2, 2, 0, 0, true, false),
		new Level (100f, 104, "Level21", 9, 0, 0, 0, true, false),
		new Level (110f, 3000, "Level22", 3, 0, 0, 0, true, false),
		new Level (60f, 4500, "Level23", 3, 0, 0, 0, true, false),
		new Level (120f, 6000, "Level24", 3, 0, 0, 0, true, false),
		new Level (100f, 2250, "Level25", 3, 1, 0, 0, true, false),
		new Level (100f, 3500, "Level26", 3, 1, 0, 0, true, false),
		new Level (100f, 4250, "Level27", 3, 1, 0, 0, true, false),
		new Level (95f, 820, "Level28", 7, 0, 0, 0, true, false),
		new Level (240f, 3000, "Level29", 3, 2, 0, 0, true, false),
		new Level (270f, 3000, "Level30", 3, 2, 0, 0, true, false),
		new Level (190f, 3000, "Level31", 3, 2, 0, 0, true, false),
		new Level (120f, 1500, "Level32", 4, 0, 0, 0, true, false),
		new Level (140f, 2000, "Level33", 4, 0, 0, 0, true, false),
		new Level (240f, 3000, "Level34", 4, 0, 0, 0, true, false),
		new Level (75f, 500, "Level35", 7, 0, 0, 0, true, false),
		new Level (265f, 1000, "Level36", 4, 1, 0, 0, true, false),
		new Level (320f, 1000, "Level37", 4, 1, 0, 0, true, false),
		new Level (110f, 1000, "Level38", 4, 1, 0, 0, true, false),
		new Level (180f, 900, "Level39", 4, 2, 0, 0, true, false),
		new Level (110f, 950, "Level40", 4, 2, 0, 0, true, false),
		new Level (225f, 1250, "Level41", 4, 2, 0, 0, true, false),
		new Level (70f, 204, "Level42", 8, 0, 0, 0, true, false),
		new Level (55f, 4000, "Level43", 5, 0, 0, 0, true, false),
		new Level (165f, 5000, "Level44", 5, 0, 0, 0, true, false),
		new Level (165f, 6000, "Level45", 5, 0, 0, 0, true, false),
		new Level (190f, 3500, "Level46", 5, 1, 0, 0, true, false),
		new Level (95f, 4500, "Level47", 5, 1, 0, 0, true, false),
		new Level (265f, 5500, "Level48", 5, 1, 0, 0, true, false),
		new Level (95f, 980, "Level49", 8, 0, 0, 0, true, false),
		new Level (300f, 3750, "Level50", 5, 2, 0, 0, true, false),
		new Level (190f, 4750, "Level51", 5, 2, 0, 0, true, false),
		new Level (220f, 4500, "Level52", 5, 2, 0, 0, true, false),
		new Level (70f, 1900, "Level53", 6, 0, 0, 0, true, false),
		new Level (100f, 1900, "Level54", 6, 0, 0, 0, true, false),
		new Level (170f, 3700, "Level55", 6, 0, 0, 0, true, false),
		new Level (75f, 670, "Level56", 8, 0, 0, 0, true, false),
		new Level (105f, 2200, "Level57", 6, 1, 0, 0, true, false),
		new Level (60f, 1700, "Level58", 6, 1, 0, 0, true, false),
		new Level (90f, 2600, "Level59", 6, 1, 0, 0, true, false),
		new Level (115f, 1350, "Level60", 6, 2, 0, 0, true, false),
		new Level (120f, 1620, "Level61", 6, 2, 0, 0, true, false),
		new Level (90f, 2030, "Level62", 6, 2, 0, 0, true, false),
		new Level (40f, 375, "Level63", 10, 0, 0, 0, true, false)


	}; 
}
