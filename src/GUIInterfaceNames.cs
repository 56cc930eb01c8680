// Each name, with ToString, is the prefab under Resources/Interfaces and the interface object's name.
public enum GUIInterfaceNames
{
	TitleScreen,
	SelectCharacter,
	SelectLevel,
	Upgrades,
	Shop,
	Settings,
	Story,
	AchievementsScreen,
	InGameInterface
}
