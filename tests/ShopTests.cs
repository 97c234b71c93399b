using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static PlayerProfile P => Global.playerProfile;
	static UpgradeState Up => Play.Get<UpgradeState>("MenuSystem");
	static ShipSelection Sel => Play.Get<ShipSelection>("ShipSelection");
	static int Queued(string type) => Global.flurryEventList.Count(r => r.StartsWith(type + ","));

	static void Store(int coins)
	{
		P.totalCoins = coins;
		Play.Do("click MenuSystem StoreButton");
	}

	// A level, boosters and the resurrection bought with coins, shown, and loaded on the next start.
	[Fact]
	public void ShopBuysLevelsBoostersAndResurrectionAndLoadsThemOnRestart()
	{
		Play.Start();
		Store(5000);
		Assert.Equal("250", Up.shieldCoins.text);
		Play.Do("click MenuSystem ShieldUpgrade", "click MenuSystem HeadStart", "click MenuSystem MegaStart", "click MenuSystem Resurrection");
		Assert.Equal(5000 - 250 - 500 - 1500 - 1000, P.totalCoins);
		Assert.Equal("500", Up.shieldCoins.text);
		Assert.True(Up.shieldLevel[0].activeSelf && !Up.shieldLevel[1].activeSelf);
		Assert.Equal(("1", "1"), (Up.headStartCounter.text, Up.megaStartCounter.text));
		Assert.True(Up.resurrectionActiveText.activeSelf && !Up.resurrectionButton.activeSelf);

		Play.Restart();
		Play.Do("click MenuSystem StoreButton");
		Assert.Equal((1750, 0, 1, 1, true), (P.totalCoins, P.shieldCounter, P.headStartCounter, P.megaStartCounter, P.isResurrectionActivated));
		Assert.Equal("500", Up.shieldCoins.text);
		Assert.True(Up.shieldLevel[0].activeSelf);
		Assert.True(Up.resurrectionActiveText.activeSelf && !Up.resurrectionButton.activeSelf);
	}

	// Rules: the first price at counter -1, maxed at the last level, a press at the top level does not raise the counter
	// (nor take coins, for the magnet); maxed comes back on the next start.
	[Fact]
	public void PricesAtMinusOneAndMaxedAtTheLastLevel()
	{
		Play.Start();
		Store(40000);
		Assert.Equal((-1, -1, -1), (P.shieldCounter, P.magnetCounter, P.doubleCounter));
		Assert.Equal(("250", "250", "500"), (Up.shieldCoins.text, Up.magnetCoins.text, Up.doubleCoins.text));
		Assert.False(Up.shieldLevel[0].activeSelf);
		for (int i = 0; i < 5; i++) Play.Do("click MenuSystem ShieldUpgrade", "click MenuSystem MagnetUpgrade", "click MenuSystem DoubleUpgrade");
		Assert.Equal(40000 - 7750 - 7750 - 15500, P.totalCoins);
		Assert.Equal((4, 4, 4), (P.shieldCounter, P.magnetCounter, P.doubleCounter));
		Assert.True(Up.shieldMaxed.activeSelf && Up.magnetMaxed.activeSelf && Up.doubleMaxed.activeSelf);
		Assert.False(Up.shieldButton.activeSelf || Up.magnetButton.activeSelf || Up.doubleButton.activeSelf);
		Play.Do("click MenuSystem ShieldUpgrade");
		Assert.Equal(4, P.shieldCounter);
		int coins = P.totalCoins;
		Play.Do("click MenuSystem MagnetUpgrade");
		Assert.Equal((4, coins), (P.magnetCounter, P.totalCoins));

		Play.Restart();
		Play.Do("click MenuSystem StoreButton");
		Assert.True(Up.shieldMaxed.activeSelf && Up.magnetMaxed.activeSelf && Up.doubleMaxed.activeSelf);
		Assert.True(Up.magnetLevel.All(l => l.activeSelf));
	}

	// Rule: too few coins for a level, a booster or the resurrection opens the pop-up and changes nothing.
	[Fact]
	public void NotEnoughCoinsOpensThePopUpAndChangesNothing()
	{
		Play.Start();
		Store(200);
		foreach (var b in new[] { "ShieldUpgrade", "MagnetUpgrade", "DoubleUpgrade", "HeadStart", "MegaStart", "Resurrection" })
		{
			Play.Do("click MenuSystem " + b);
			Assert.True(Up.notEnoughCoinsPopUp.activeSelf, b);
			Play.Do("click MenuSystem ClosePopUp");
		}
		Assert.Equal(200, P.totalCoins);
		Assert.Equal((-1, -1, -1), (P.shieldCounter, P.magnetCounter, P.doubleCounter));
		Assert.Equal((0, 0, false), (P.headStartCounter, P.megaStartCounter, P.isResurrectionActivated));
		Assert.False(Up.shieldLevel[0].activeSelf || Up.magnetLevel[0].activeSelf || Up.doubleLevel[0].activeSelf);
		Assert.True(Up.resurrectionButton.activeSelf);
		Assert.Equal("250", Up.shieldCoins.text);
	}

	// Rule: the store answers unpaid for every product; nothing is granted and only the start records are queued.
	[Fact]
	public void StoreAnsweringUnpaidGrantsNothing()
	{
		Play.Start();
		Store(0);
		int n = Global.flurryEventList.Count;
		foreach (var b in new[] { "IAPDoubleCoins", "IAPStackOfCoins", "IAPPileOfCoins", "IAPBagOfCoins", "IAPChestOfCoins", "IAPRemoveAds" })
			Play.Do("click MenuSystem " + b);
		Assert.Equal(6, AppStore.Requests.Count);
		Assert.Equal(0, P.totalCoins);
		Assert.False(P.isDoubleCoinsPurchased || P.isNoAdsPurchased);
		Assert.Equal(n + 6, Global.flurryEventList.Count);
		Assert.Equal(0, Global.flurryEventList.Count(r => r.Contains(" - Complete,")));
		Assert.True(Up.doubleCoinsButton.activeSelf && Up.noAdsButton.activeSelf);
	}

	// A paid answer grants and is saved (double coins then count two for each coin of the magnet's pull in the
	// centre lane); the video button shows an ad.
	[Fact]
	public void PaidPurchasesAreGrantedAndSavedAndTheVideoButtonShowsAnAd()
	{
		Play.Start();
		Store(0);
		AppStore.AnswerPaidInTests(true);
		Play.Do("click MenuSystem IAPDoubleCoins", "click MenuSystem IAPStackOfCoins", "click MenuSystem IAPRemoveAds");
		Assert.True(P.isDoubleCoinsPurchased && P.isNoAdsPurchased);
		Assert.Equal(1000, P.totalCoins);
		Assert.Equal(1, Queued(TypeUsed.DIRECT_BUY_DoubleCoins_Complete));
		Assert.Equal(1, Queued(TypeUsed.BUY_GC_Coins_Complete));
		Assert.Equal(1, Queued(TypeUsed.DIRECT_BUY_NoAds_Complete));
		Play.Do("click MenuSystem displayVideoAd");
		Assert.Equal(1, HZIncentivizedAd.ShownCount);

		Play.Restart();
		Assert.True(P.isDoubleCoinsPurchased && P.isNoAdsPurchased);
		Play.Do("click MenuSystem StoreButton");
		Assert.True(Up.doubleCoinsBoughtText.activeSelf && Up.noAdsBoughtText.activeSelf);
		Assert.False(Up.doubleCoinsButton.activeSelf || Up.noAdsButton.activeSelf);
		Play.Do("back");
		Play.Run();
		Play.Do("frames 360");
		Assert.Equal(10, GameManager.instance.coins);
	}

	// The carousel moves one ship a swipe, shows the price, unlocks with coins (too few: the pop-up) and launches
	// the chosen ship.
	[Fact]
	public void CarouselUnlocksAndLaunchesAShip()
	{
		Play.Start();
		P.totalCoins = 3000;
		Play.Do("click MenuSystem SpaceCraftSelection", "swipe left", "frames 30");
		Assert.Equal(1, Sel.counter);
		Assert.InRange(Sel.grid.localPosition.x, -15.2f, -15f);
		Assert.True(Sel.shipPriceTab.activeSelf && !Sel.launchButton.activeSelf);
		Assert.Equal("2500", Sel.shipPriceText.text);
		Play.Do("click ShipSelection ShipUnlocked");
		Assert.Equal(500, P.totalCoins);
		Assert.True(P.shipsUnlocked[1] && Sel.launchButton.activeSelf && !Sel.shipPriceTab.activeSelf);
		// Too few coins for the next ship: its pop-up, closed by its own button, leaves swiping working.
		Play.Do("swipe left", "frames 30", "click ShipSelection ShipUnlocked", "click ShipSelection ClosePopUp");
		Play.Do("swipe right", "frames 30");
		Assert.Equal(1, Sel.counter);
		Play.Do("click ShipSelection ShipSelected", "frames 16", "click MenuSystem TutorialTouchPlayed", "frames 65");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(GameManager.instance.isGamestarted && !GameManager.instance.isGamepaused);
		Assert.Equal(1, P.selectedShip);
		Assert.True(Play.Active("Player") && Play.Active("Ship2") && !Play.Active("Ship1"));

		Play.Restart();
		Assert.True(P.selectedShip == 1 && P.shipsUnlocked[1]);
		Assert.True(Play.Active("Ship2") && !Play.Active("Ship1"));
	}

	// A swipe moves the classic strip one slot; a tap on a ship zooms the selection camera and starts the run
	// through the menu (the first run's tutorial, then InGame) with the main camera back on.
	[Fact]
	public void ClassicStripSwipesAndATapStartsTheGame()
	{
		Play.Start();
		Play.Do("click MenuSystem SpaceCraftSelection");
		Assert.True(Play.Active("SpaceCraftSelection"));
		var strip = Play.Get<scrollmove>("SpaceCraftSelection");
		Play.Do("swipe left", "frames 10");
		Assert.Equal(2, strip.index);
		Assert.Equal(-10f, strip.transform.localPosition.x, 1);
		Play.Do("tap 640 360", "frames 5");
		Assert.True(Play.Get<SelectionCraft>("SpaceCraftSelection").zoomOut);
		Play.Do("frames 60");
		Assert.Equal(70f, Play.Get<Camera>("SelectionCraftCamera").fieldOfView);
		Assert.Equal("SpaceCraft2", Play.Get<SelectionCraft>("SpaceCraftSelection").selectedSpaceCraft.name);
		Assert.True(Play.Active("Player") && !Play.Active("SelectionCraftCamera") && Play.Get<Camera>("MainCamera").enabled);
		Play.Do("click MenuSystem TutorialTouchPlayed", "frames 61");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(GameManager.instance.isGamestarted);
	}

	// Five upgrades reach the upgrade achievement, reported once with record 25; the counter is saved.
	[Fact]
	public void FiveUpgradesCompleteTheAchievementOnce()
	{
		Play.Start();
		Store(10000);
		Play.Do("click MenuSystem ShieldUpgrade", "click MenuSystem ShieldUpgrade", "click MenuSystem MagnetUpgrade", "click MenuSystem MagnetUpgrade");
		Assert.Empty(Social.AchievementProgress);
		Play.Do("click MenuSystem DoubleUpgrade");
		Assert.Equal(100.0, Social.AchievementProgress["upgrades_5"]);
		Assert.Equal(1, Queued(TypeUsed.GAMEPLAY_Achievement_Complete));
		Assert.Equal(3, P.achievementId);
		Play.Do("click MenuSystem DoubleUpgrade");
		Assert.Equal(1, Queued(TypeUsed.GAMEPLAY_Achievement_Complete));

		Play.Restart();
		Assert.Equal(6, Global.achievements.upgradeCounter);
		Play.Do("click MenuSystem StoreButton", "click MenuSystem ShieldUpgrade");
		Assert.Equal(7, Global.achievements.upgradeCounter);
		Assert.Empty(Social.AchievementProgress);
		Assert.Equal(0, Queued(TypeUsed.GAMEPLAY_Achievement_Complete));
	}
}
