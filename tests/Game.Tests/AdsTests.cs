// Banner and interstitial calls reach the ads SDK only while showAds is on.
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
	static string[] Banner()
	{
		return StandIn.Log.Where(l => l.StartsWith("Heyzap: banner")).ToArray();
	}

	[Fact]
	public void TitleShowsTheBannerAndASlotHidesIt()
	{
		TestScene.Boot();
		Assert.Contains("Heyzap: interstitial fetch", StandIn.Log);
		Assert.Equal(new[] { "Heyzap: banner show" }, Banner());
		TestScene.Tap("PlayButton_TitleScreen");
		TestScene.Tap("Save_0");
		Assert.Equal(new[] { "Heyzap: banner show", "Heyzap: banner hide" }, Banner());
	}

	[Fact]
	public void NoAdCallsWithAdsOff()
	{
		string save = TestScene.Boot();
		TestScene.Status.savedProperties.showAds = false;
		TestScene.Status.SaveGameStatus();

		// Booting again from the saved folder is what carries showAds false into a fresh game
		// before any ad call is made.
		TestScene.Boot(save);
		TestScene.Tap("PlayButton_TitleScreen");
		TestScene.Tap("Save_0");
		AdvertisementManager ads = Singleton<GameManager>.Instance.GetAdsManager();
		ads.ShowBanner();
		ads.DestroyBanner();
		ads.ShowInterstitial();
		Assert.Empty(Banner());
		Assert.DoesNotContain("Heyzap: interstitial show", StandIn.Log);
	}
}
