using System.IO;
using Xunit;

public class SaveTests
{
	// What a slot holds and the general settings (with the slot last played) are read back on the next launch.
	[Fact]
	public void SlotAndSettings_SurviveASecondLaunch()
	{
		string save = TestScene.Boot();
		GameStatus status = TestScene.Status;
		status.SetCurrentSave(2);
		status.SetSelectedLevel(0);
		status.SetStarsAchievedPerLevel(3);
		status.SetDoneCurrentLevelStatus(true);
		status.SetCurrentLevel(1);
		status.SetTotalCoins(1234);
		status.SetFuel(2);
		status.SetCurrentControl(true);
		status.SetMusicVolume(0.25f);
		status.SaveGameStatus();

		TestScene.Boot(save);
		status = TestScene.Status;
		Assert.Equal(2, status.GetCurrentSave());
		Assert.Equal(new object[] { 3, true, 1, 1234, 2 }, new object[] { status.GetTotalStars(), status.GetDoneLevelStatus(0), status.GetCurrentLevel(), status.GetTotalCoins(), status.GetFuel() });
		Assert.True(status.GetCurrentControl());
		Assert.Equal(0.25f, status.savedProperties.musicVolume);
		Assert.Empty(TestScene.Errors);
	}

	// Damaged save files start the game from the defaults, and the game saves over them again.
	[Fact]
	public void DamagedSaveFiles_StartFromDefaults_AndAreSavedOverAgain()
	{
		string save = TestScene.NewSaveFolder();
		Directory.CreateDirectory(save);
		File.WriteAllBytes(Path.Combine(save, "playerInfoGame0.dat"), new byte[] { 0, 1, 2, 3, 0xff, 0x42, 7 });
		File.WriteAllBytes(Path.Combine(save, "playerInfoGeneral.dat"), new byte[] { 0xde, 0xad, 0xbe, 0xef });

		TestScene.Boot(save);
		GameStatus status = TestScene.Status;
		Assert.NotNull(TestScene.Find("TitleScreen"));
		Assert.Equal(new object[] { 0, 0, 5, 1f }, new object[] { status.GetCurrentSave(), status.GetTotalCoins(), status.GetFuel(), status.savedProperties.musicVolume });
		status.SetTotalCoins(77);
		status.SetMusicVolume(0.5f);
		status.SaveGameStatus();
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.Equal(77, TestScene.Status.GetTotalCoins());
		Assert.Equal(0.5f, TestScene.Status.savedProperties.musicVolume);
	}
}
