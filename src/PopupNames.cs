// Each name, with ToString, is the prefab under Resources/Popups and the popup object's name.
public enum PopupNames
{
	AreYouSure_Popup,
	Buy_Popup,
	BuyAccesory_Popup,
	BuyLevelSpecial_Popup,
	Confirmation_Popup,
	ExitConfirmation_Popup,
	Info_Popup,
	Refill_Popup,
	InGameMenu_Popup,
	SettingsCamera_Popup,
	Story_PopupLevel,
	Tutorial_Popup,
	LevelCompleted_Popup,
	LevelCompletedSpecial_Popup,
	LevelFailed_Popup,
	LevelFailedSpecialLevels_Popup,
	GameCompleted_Popup
}
