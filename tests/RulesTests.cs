/*
 * Rule checks on hero and item data: random class draws by tier and unlock flag, TP and equipment
 * in stat totals, item names and values, rarity read from names, affix pools by level, and
 * timeline text. Random checks draw 200 or 300 times and compare the sorted distinct results, so a
 * pool member that never comes up in the seeded draws fails the test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static int[] Classes(Func<HeroData> draw)
	{
		return Enumerable.Range(0, 300).Select(_ => draw().classNum).Distinct().OrderBy(c => c).ToArray();
	}

	[Fact]
	public void RandomClassesByTierRecruitsAndDragonsBeaten()
	{
		Scene.NewGame();
		Assert.Equal(new[] { 1, 2, 3, 4 }, Classes(() => HeroData.RandomHero(0, false)));
		Assert.Equal(new[] { 201, 202, 203, 204, 205, 206, 207 }, Classes(() => HeroData.RandomUndead(2, false)));
		Assert.Equal(new[] { 401, 402, 403 }, Classes(() => HeroData.RandomDragon(1, false)));
		PrimaryData.unlockedHeroClasses.Add(17);
		// Class 17 enters the draws only after it is unlocked, and only when the second argument
		// is true.
		Assert.Equal(new[] { 1, 2, 3, 4, 17 }, Classes(() => HeroData.RandomHero(1, true)));
		Assert.DoesNotContain(17, Classes(() => HeroData.RandomHero(1, false)));
	}

	[Fact]
	public void EachTPAddsOnePercentAndEquipmentAdds()
	{
		Scene.NewGame();
		HeroData h = new HeroData();
		h.SetClass(1);
		h.TP = 50;
		h.CalculateStats();
		// 50 TP raise stats by 50 percent, so class 1 goes from 100 HP and 10 attack to 150 HP and
		// 15 attack.
		Assert.Equal(150, h.maxHP);
		Assert.Equal(15, h.attack);
		h.weapon = new Item("Sword", "Sharp", "", Color.white, 1, 0);
		h.CalculateStats();
		// The sharp sword adds 3 + 3 attack on top of the 15.
		Assert.Equal(15 + 3 + 3, h.attack);
	}

	[Fact]
	public void NameAndValue()
	{
		Item i = new Item("Sword", "Sharp", "of Power", Color.white, 1, 0);
		i.bonusLevel = 3;
		Assert.Equal("Sharp Sword of Power +3", i.Name());
		Assert.Equal("Sword", new Item("Sword", "", "", Color.white, 1, 0).Name());
		double v = i.ValueAtBonus(0);
		Assert.True(i.ValueAtBonus(1) > v);
		i.tier = 2;
		Assert.True(i.ValueAtBonus(0) > v);
		i.tier = 1;
		i.itemLevel = 5;
		Assert.True(i.ValueAtBonus(0) > v);
	}

	[Theory]
	[InlineData("Candy Cane", "", 3, false)]
	[InlineData("Pumpkin Helm", "", 2, false)]
	[InlineData("Sword", "Sharp", 1, false)]
	[InlineData("Sword", "", 0, false)]
	[InlineData("Iron Ore", "", 0, true)]
	public void RarityFromTheName(string name, string prefix, int rarity, bool material)
	{
		Item i = new Item(name, prefix, "", Color.white, 1, 0);
		// Candy Cane and Pumpkin Helm take their rarity from the name; a prefix alone gives 1.
		Assert.Equal(rarity, i.rarity);
		Assert.Equal(material, i.consumableNotUseable);
	}

	[Fact]
	public void AffixesAtMostTheMaxLevel()
	{
		Scene.NewGame();
		Func<Func<int, string>, int, string[]> draws = (f, max) => Enumerable.Range(0, 200).Select(_ => f(max)).Distinct().OrderBy(s => s).ToArray();
		Assert.Equal(new[] { "Quick", "Sharp" }, draws(Item.RandomWeaponPrefix, 1));
		Assert.Equal(new[] { "of Haste", "of Power" }, draws(Item.RandomWeaponSuffix, 2));
		Assert.Equal(new[] { "Hearty", "Light", "Sturdy" }, draws(Item.RandomArmorPrefix, 3));
		Assert.Equal(new[] { "of Protection" }, draws(Item.RandomArmorSuffix, 1));
	}

	[Fact]
	public void TimelineTextAndHasTimeline()
	{
		Scene.NewGame();
		Assert.Equal("Silent Wheel: 1.25x TM.", new AlternateTimeline(3).TimelineDescription());
		Assert.False(AlternateTimeline.HasTimeline(12));
		AlternateTimeline.timelineB = new AlternateTimeline(12);
		Assert.True(AlternateTimeline.HasTimeline(12));
		Assert.False(AlternateTimeline.HasTimeline(7));
	}
}
