// SaveManager beyond BootTests' round trip and damaged-file boot: a launch on damaged files can save over them.
using System.IO;
using Xunit;

public class SaveTests
{
	// A failed load must let go of the file, or the next save of that slot or of the settings fails.
	[Fact]
	public void DamagedSaveFiles_AreSavedOverAgain()
	{
		string save = TestScene.NewSaveFolder();
		Directory.CreateDirectory(save);
		File.WriteAllBytes(Path.Combine(save, "playerInfoGame0.dat"), new byte[] { 0, 1, 2, 3, 0xff, 0x42, 7 });
		File.WriteAllBytes(Path.Combine(save, "playerInfoGeneral.dat"), new byte[] { 0xde, 0xad, 0xbe, 0xef });

		TestScene.Boot(save);
		TestScene.Status.SetTotalCoins(77);
		TestScene.Status.SetMusicVolume(0.5f);
		TestScene.Status.SaveGameStatus();
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.Equal(77, TestScene.Status.GetTotalCoins());
		Assert.Equal(0.5f, TestScene.Status.savedProperties.musicVolume);
	}
}
