/*
 * Runs the game with the Android flag through Play and checks, by console output, that the
 * purchase, banner and browser link calls happen only on Android and only while
 * MainInAppPurchase.bought is false; off Android no Java object is made at all.
 */
using arkeeper.valdebex.unityInAppPurchase;
using UnityEngine;
using Xunit;

public class AndroidTests {
	[Fact]
	public void RemoveAdsStartsAPurchaseOnlyWhileUnpaid() {
		Play.Menu(true);
		Assert.Contains("purchase of", Play.Output(() => Host.Tap("btnBuy")));
		// Once the purchase is marked as made, a second Buy tap must not start another.
		MainInAppPurchase.bought = true;
		Assert.DoesNotContain("purchase of", Play.Output(() => Host.Tap("btnBuy")));
	}

	[Fact]
	public void BannerShowsOnStartAndIsCheckedEverySecond() {
		Assert.Contains("banner", Play.Output(() => Play.Start(true)));
		Assert.DoesNotContain("hidden", Play.Output(() => Host.Wait(2)));
		MainInAppPurchase.bought = true;
		Assert.Contains("banner hidden", Play.Output(() => Host.Wait(1)));
	}

	[Fact]
	public void OffAndroidNoJavaCallHappens() {
		StartMenu menu = Play.Menu();
		AdsPlayer ads = new GameObject("ads").AddComponent<AdsPlayer>();
		string output = Play.Output(() => {
			Host.Tap("btnBuy");
			Host.Tap("btnFace");
			menu.btnFace.GetComponent<FacebookLink>().openWeb();
		});
		Assert.Equal("Open shop is called\nopen\n", output.Replace("\r", ""));
		// A null jo and a null buyShop show that the Java bridges were never created off Android.
		Assert.Null(ads.jo);
		Assert.Null(menu.buyShop);
	}

	[Fact]
	public void SocialLinkOpensTheUrl() {
		StartMenu menu = Play.Menu(true);
		Assert.Contains("browser opens " + menu.UrlLink, Play.Output(() => Host.Tap("btnFace")));
		Assert.Contains("browser opens " + menu.UrlLink, Play.Output(() => menu.btnFace.GetComponent<FacebookLink>().openWeb()));
	}

	[Fact]
	public void MenusMarketAndRoundPlayByTouch() {
		GuiManager gui = Play.Round(null, true);
		Host.Tap("addPlant");
		Host.Tap("slot0");
		Assert.Single(gui.entityManager.plants);
	}
}
