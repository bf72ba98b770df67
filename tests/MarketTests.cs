/*
 * Opens the market through Play with a chosen save, taps items and buttons by name through Host,
 * and checks preview texts, prices, purchases, equipped slots, level locks and what Start writes
 * to PlayerPrefs. Each test begins from a deleted save file, so only the values its save action
 * sets differ from the defaults.
 */
using UnityEngine;
using Xunit;

public class MarketTests {
	/// <summary>
	/// The texture a button shows is how the bought, blocked and preview states are told apart.
	/// </summary>
	static string Shown(QuadButton button) {
		return button.renderer.material.mainTexture.name;
	}

	[Fact]
	public void FirstOpeningShowsEachUnboughtPowerPrice() {
		MarketMenu market = Play.Market();
		// The first power shows no price, while the others show theirs, such as 200000$ for the
		// second.
		Assert.Equal("", market.btnPowers[0].transform.FindChild("txtPrice").GetComponent<TextMesh>().text);
		Assert.Equal("200000$", market.btnPowers[1].transform.FindChild("txtPrice").GetComponent<TextMesh>().text);
		Assert.Equal("400000$", market.btnPowers[3].transform.FindChild("txtPrice").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PreviewShowsTheItemWithItsStats() {
		MarketMenu market = Play.Market();
		Host.Tap("Deer");
		Assert.Equal("Deer", market.txtName.text);
		Assert.Equal("4/15''", market.txtQuality.text);
		Assert.Equal("1500$", market.txtPrice.text);
		Assert.Equal("Health   4''", market.stats[0].text.text);
		Assert.Equal("Deer picture", Shown(market.previewImg));
		Assert.True(market.btnBuy.gameObject.activeSelf);
		Host.Tap("Bomb");
		Assert.StartsWith("Bomb\n\nPowers\nBomb//", market.txtName.text);
		Assert.Equal("200000$", market.txtPrice.text);
		Assert.False(market.stats[0].gameObject.activeSelf);
	}

	[Fact]
	public void BuyingSpendsSavedMoneyAndMarksTheItemBought() {
		MarketMenu market = Play.Market(() => PlayerPrefs.SetInt("money", 2000));
		Host.Tap("Deer");
		Host.Tap("btnBuy");
		// Worked: 2000 saved minus the Deer's 1500 leaves 500, shown as 500$.
		Assert.Equal(500, market.money);
		Assert.Equal("500$", market.txtScore.text);
		// Buying Deer adds its id, 1, to the comma-wrapped list of bought herbivores.
		Assert.Equal(",0,1,", market.boughtItems[1]);
		Assert.Equal("bought", Shown(market.btnHerbivores[1]));
		Assert.False(market.btnBuy.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingIsRefusedWithoutEnoughMoney() {
		MarketMenu market = Play.Market(() => PlayerPrefs.SetInt("money", 1499));
		Host.Tap("Zombie fox");
		Host.Tap("btnBuy");
		Assert.Equal(1499, market.money);
		Assert.Equal(",0,", market.boughtItems[2]);
		Assert.Equal("blocked", Shown(market.btnCarnivores[1]));
	}

	[Fact]
	public void EquippingTogglesAndHoldsFiveAtMost() {
		MarketMenu market = Play.Market(() => {
			PlayerPrefs.SetString("herbsBought", ",0,1,2,3,4,5,6,");
			PlayerPrefs.SetInt("score", 500000);
		});
		Assert.Equal("LV 50", market.txtLevel.text);
		Host.Tap("Rabbit");
		// Rabbit starts equipped, so this first tap unequips it.
		Assert.Null(market.eqHerb[0]);
		Assert.False(market.btnHerbivores[0].Pressed);
		foreach (string name in new[] { "Rabbit", "Deer", "Goat", "Boar", "Zebra", "Bison" }) {
			Host.Tap(name);
		}
		// Of the six taps, only the first five equip; Bison, the sixth, stays out because five is
		// the limit.
		Assert.Equal("Zebra", market.eqHerb[4].entityName);
		Assert.True(market.btnHerbivores[4].Pressed);
		Assert.False(market.btnHerbivores[5].Pressed);
		Assert.DoesNotContain(market.herbList.GetEntity(5), market.eqHerb);
	}

	[Fact]
	public void TheLastFiveAnimalsAndZombiesAreLockedBelowLevelFifty() {
		MarketMenu market = Play.Market(() => PlayerPrefs.SetInt("score", 499999));
		// 499999 shows LV 49, while 500000 in the previous test shows LV 50, so the lock lifts
		// exactly at a score of 500000.
		Assert.Equal("LV 49", market.txtLevel.text);
		Assert.True(market.restr1.activeSelf);
		Host.Tap("Goat");
		Host.Tap("Zombie bear");
		// The locked items leave the preview on Grass, while Deer still opens.
		Assert.Equal("Grass", market.txtName.text);
		Host.Tap("Deer");
		Assert.Equal("Deer", market.txtName.text);
	}

	[Fact]
	public void StartNeedsOneOfEachKindAndSavesTheMarket() {
		MarketMenu market = Play.Market(() => PlayerPrefs.SetInt("money", 2000));
		Host.Tap("Deer");
		Host.Tap("btnBuy");
		Host.Tap("Grass");
		Host.Tap("btnStart");
		// With Grass unequipped there is no plant, so Start does nothing: the level stays 0 and no
		// slot is saved.
		Assert.Equal(0, Player.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("SlotP0"));
		Host.Tap("Grass");
		Host.Tap("Deer");
		Host.Tap("btnStart");
		Assert.Equal(1, Player.loadedLevel);
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.Equal(",0,1,", PlayerPrefs.GetString("herbsBought"));
		Assert.Equal(0, PlayerPrefs.GetInt("SlotP0"));
		Assert.Equal(1, PlayerPrefs.GetInt("SlotH1"));
		// An empty slot is saved as -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("SlotC1"));
	}

	[Fact]
	public void BackReturnsToTheMenu() {
		Play.Market();
		Host.Tap("btnBack");
		Assert.True(Play.Get<StartMenu>().gameObject.activeSelf);
		Assert.False(Play.Get<MarketMenu>().gameObject.activeSelf);
	}
}
