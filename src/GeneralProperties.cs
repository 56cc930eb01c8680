/*
 * The general record that GameStatus keeps as savedProperties: volumes, control and vibration
 * choices, consumable counts, the slot in use, and isAllLocked, which starts true.
 */
using System;

[Serializable]
public class GeneralProperties
{
	public float musicVolume = 1f;
	public float fxVolume = 1f;
	public int language = -1;
	public int[] consumableItems = new int[5];
	public bool tooltipCamera;
	public bool tooltipRear;
	public bool showAds = true;
	public bool followAvailable = true;
	public bool twitterAvailable = true;
	public bool neverShowRate;
	public bool isSteeringWheel;
	public bool vibrateOn = true;
	public int currentSave;
	public bool isAllLocked = true;
}
