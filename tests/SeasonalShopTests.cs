/*
 * Tests purchases at the seasonal shop, whose season comes from timelineA's ID: 1000 uses pumpkins
 * and Halloween goods, 1001 uses presents and winter goods. Shop starts a new game with a given
 * currency and opens the shop. Tests then click buttons and check currency, inventory, heroes and
 * dialogs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SeasonalShopTests
{
	static GameObject Shop(int season, double currency)
	{
		Scene.NewGame();
		AlternateTimeline.timelineA = new AlternateTimeline(season);
		PrimaryData.seasonalCurrency = new IdleNumber(currency);
		return Scene.Open("SeasonalShopPrefab");
	}

	[Theory]
	[InlineData(1000, 1, 500, "Pumpkin Helm", "Halloween Equipment Purchased!")]
	[InlineData(1001, 5, 10000, "Candy Cane", "Winter Equipment Purchased!")]
	public void BuysTheSeasonsEquipment(int season, int button, double price, string name, string label)
	{
		// Paying price + 1 leaves exactly 1 currency.
		Shop(season, price + 1).GetComponent<SeasonalShopScript>().ClickButton(button);
		Assert.Equal(1d, PrimaryData.seasonalCurrency.toDouble());
		Assert.Equal(name, InventoryScript.inventory.Single().Name());
		Assert.Contains(label, Scene.Dialogs());
	}

	[Theory]
	[InlineData(1000, 5, "Not enough pumpkins!")]
	[InlineData(1001, 3, "Not enough presents!")]
	[InlineData(1000, 6, "Not enough pumpkins!")]
	public void TooLittleCurrencyBuysNothing(int season, int button, string label)
	{
		// 9999 is short of the price of each of these buttons, so the balance stays untouched.
		Shop(season, 9999).GetComponent<SeasonalShopScript>().ClickButton(button);
		Assert.Equal(9999d, PrimaryData.seasonalCurrency.toDouble());
		Assert.Empty(InventoryScript.inventory);
		Assert.Contains(label, Scene.Dialogs());
	}

	[Theory]
	[InlineData(1000, 3, 2000, 10000)]
	[InlineData(1000, 6, 2001, 50000)]
	[InlineData(1001, 3, 2002, 10000)]
	[InlineData(1001, 6, 2003, 50000)]
	public void SeasonalHeroNeedsABedThenJoinsItsBuilding(int season, int button, int classNum, double price)
	{
		GameObject shop = Shop(season, price);
		ForestScript.unlocked = true;
		// ClassType picks the building whose bed list and bed count apply: 1 is the tavern, 2 the
		// forest, 3 the graveyard, and slot 0 is unused. Every bed is filled so that the first
		// purchase is refused.
		List<HeroData> beds = new[] { null, TavernScript.Heroes, ForestScript.Heroes, GraveyardScript.Heroes }[HeroData.ClassType(classNum)];
		int max = new[] { 0, TavernScript.MaxBeds(), ForestScript.MaxBeds(), GraveyardScript.MaxBeds() }[HeroData.ClassType(classNum)];
		for (int i = 0; i < max; i++)
			beds.Add(HeroData.RandomHero(1, false));
		SeasonalShopScript s = shop.GetComponent<SeasonalShopScript>();
		s.ClickButton(button);
		Assert.StartsWith("You should make sure", Scene.Dialogs().Last());
		Assert.Equal(price, PrimaryData.seasonalCurrency.toDouble());
		// Freeing one bed lets the second click spend the whole price and add the hero last in
		// that building.
		beds.RemoveAt(0);
		s.ClickButton(button);
		Assert.Equal(0d, PrimaryData.seasonalCurrency.toDouble());
		Assert.Equal(classNum, beds.Last().classNum);
		Assert.Contains(classNum, PrimaryData.unlockedHeroClasses);
		EngineLoop.RunFrame(0f);
		// UnityEngine.Object equality makes this true once the shop object has been destroyed
		// after the frame.
		Assert.True(shop == null);
		shop = Scene.Open("SeasonalShopPrefab");
		Assert.False(Scene.Active(shop, "Frame/Button" + button));
	}

	[Fact]
	public void WinterTeddyNeedsTheForestUnlocked()
	{
		// Without ForestScript.unlocked, the winter button 3 hero, class 2002 at 10000, is refused
		// with the warning.
		Shop(1001, 10000).GetComponent<SeasonalShopScript>().ClickButton(3);
		Assert.StartsWith("You should make sure the Holiday Teddy", Scene.Dialogs().Last());
		Assert.Empty(ForestScript.Heroes);
	}
}
