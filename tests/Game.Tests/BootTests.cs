using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootOpensTheTitleScreen()
	{
		TestScene.Boot();
		Assert.NotNull(TestScene.Find("TitleScreen"));
		Assert.Empty(TestScene.Errors);
	}
}
