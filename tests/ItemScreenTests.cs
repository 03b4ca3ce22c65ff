/*
 * Tests of the item screens opened from the town: the Jeweler, Enchanter, Manasmith and Alchemist,
 * plus the paged item list and the storage list. Each test starts a seeded new game, puts items in
 * place through Inv, sets gold, gems or time mana directly on PrimaryData, and opens a screen with
 * Scene.Open. It then reads row labels, dialogs and balances. A click that succeeds rebuilds its
 * screen, so tests reach the new clone through Click or Scene.Find after a frame instead of
 * keeping the old object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemScreenTests
{
	// "name/type/prefix/suffix/bonus/tier", an item level 1 item put in the inventory.
	static Item Inv(string spec)
	{
		// The five extra slashes give at least six fields, so any trailing part left out reads as
		// an empty string; "Ruby Rune/500" yields name "Ruby Rune", type 500, and an empty prefix,
		// suffix, bonus and tier.
		string[] f = (spec + "/////").Split('/');
		// The spec lists the type second, but the constructor takes the prefix and suffix first,
		// then the color, then the parsed type.
		Item i = new Item(f[0], f[2], f[3], Color.white, int.Parse(f[1]), 1);
		// An empty field falls back to bonus 0 and tier 1; "Boots/9//of Haste/10" gives suffix "of
		// Haste", bonus 10 and tier 1.
		i.bonusLevel = f[4] == "" ? 0 : int.Parse(f[4]);
		i.tier = f[5] == "" ? 1 : int.Parse(f[5]);
		InventoryScript.AddItem(i, false);
		return i;
	}

	static List<ListItemScript> Rows(GameObject root)
	{
		// Depth-first: each child that holds a ListItemScript is added before anything found under
		// it, and the search goes on below rows too, so the expected label arrays follow hierarchy
		// order.
		List<ListItemScript> rows = new List<ListItemScript>();
		foreach (Transform c in root.transform)
		{
			if (c.GetComponent<ListItemScript>() != null)
				rows.Add(c.GetComponent<ListItemScript>());
			rows.AddRange(Rows(c.gameObject));
		}
		return rows;
	}

	static string[] Labels(GameObject root)
	{
		return Rows(root).Select(r => Scene.Text(r.gameObject, "Text")).ToArray();
	}

	// A row click rebuilds the screen; the new clone starts in the next frame.
	static GameObject Click(ListItemScript row, string screen)
	{
		row.Click();
		EngineLoop.RunFrame(0f);
		// Scene.Find fails the test when the clone is not open, so a click that did not rebuild
		// the screen shows up here.
		return Scene.Find(screen + "(Clone)");
	}

	[Fact]
	public void JewelerLevelsInventoryAndWornRunes()
	{
		Scene.NewGame();
		Item rune = Inv("Ruby Rune/500");
		// The owned hero wears a second rune, which the Jeweler lists after the inventory rune
		// with "(E)" added.
		TrainingTests.Owned().rune = new Item("Onyx Rune", "", "", Color.white, 500, 1);
		PrimaryData._gold = new IdleNumber(1000);
		GameObject j = Scene.Open("JewelerPrefab");
		Assert.Equal(new[] { "Ruby Rune ~ 50", "Onyx Rune(E) ~ 50" }, Labels(j));
		Assert.Equal("Maximum Bonus Level: +3", Scene.Text(j, "TextDescription"));
		// One level costs 50, so 1000 gold falls to 950, and the ruby's next level is priced at
		// 55, ten percent more.
		j = Click(Rows(j)[0], "JewelerPrefab");
		Assert.Equal(950, PrimaryData._gold.toDouble());
		Assert.Equal("Ruby Rune +1 ~ 55", Labels(j)[0]);
		// The new interval is read by the clone rebuilt in the next frame, which is looked up
		// again; the expected list then holds only the worn rune, at 305.
		j.GetComponent<JewelerScript>().ClickInterval(5);
		EngineLoop.RunFrame(0f);
		Assert.Equal(new[] { "Onyx Rune(E) ~ 305" }, Labels(Scene.Find("JewelerPrefab(Clone)")));
	}

	// Costs from bonus 0: 50, 55, 60.5; the Jeweler's cap is +3.
	[Theory]
	[InlineData(1, 49, 0, 49)]
	[InlineData(0, 49, 0, 49)]
	[InlineData(0, 165, 2, 60)]
	[InlineData(0, 1000, 3, 834.5)]
	public void JewelerIntervalBuysOnlyAffordableLevelsUpToTheCap(int interval, double gold, int bonus, double left)
	{
		// Interval 1 buys one level, and interval 0 buys as many as gold and the cap allow: with
		// 165 gold, 50 + 55 = 105 leaves 60, which is short of 60.5, so the bonus stops at 2; with
		// 1000 gold, all three levels cost 165.5 and leave 834.5.
		Scene.NewGame();
		Item rune = Inv("Ruby Rune/500");
		PrimaryData._gold = new IdleNumber(gold);
		JewelerScript.interval = interval;
		Click(Rows(Scene.Open("JewelerPrefab"))[0], "JewelerPrefab");
		Assert.Equal(bonus, rune.bonusLevel);
		// Compared to six decimal places, since costs such as 60.5 are fractional.
		Assert.Equal(left, PrimaryData._gold.toDouble(), 6);
		if (bonus == 0)
			Assert.Equal("Not enough gold!", Scene.Dialogs()[0]);
	}

	[Theory]
	[InlineData("JewelerPrefab", "Jeweler, Lv. 2", "No eligible upgrades in inventory! (Max: + 6)")]
	[InlineData("EnchanterPrefab", "Enchanter, Lv. 2", "Maximum Enchantable Bonus Level: +12")]
	public void UpgradeTakes100KGold(string screen, string title, string description)
	{
		Scene.NewGame();
		PrimaryData._gold = new IdleNumber(99999);
		// SendMessage calls ClickUpgrade by name; with 99999 gold it only raises the dialog, and
		// the same clone stays open.
		Scene.Open(screen).SendMessage("ClickUpgrade");
		Assert.Equal("Not enough gold!", Scene.Dialogs()[0]);
		PrimaryData._gold = new IdleNumber(100000);
		Scene.Find(screen + "(Clone)").SendMessage("ClickUpgrade");
		// A paid upgrade rebuilds the screen, so the title and description come from the clone
		// found after the frame: at level 2 the Jeweler's cap reads +6 and the Enchanter's +12.
		EngineLoop.RunFrame(0f);
		GameObject s = Scene.Find(screen + "(Clone)");
		Assert.Equal(title, Scene.Text(s, "Frame/TextTitle"));
		Assert.Equal(description, Scene.Text(s, "TextDescription"));
		Assert.Equal(0, PrimaryData._gold.toDouble());
	}

	[Fact]
	public void EnchanterRerollsAffixesForGold()
	{
		Scene.NewGame();
		// Of the four items, only the sword, the one item with an affix, is expected in the list;
		// the helm and axe have none, the rune is type 500, and the axe is also marked to keep.
		Item sword = Inv("Sword/1/Sharp");
		Inv("Elven Helm/3");
		Inv("Ruby Rune/500");
		Inv("Axe/1").MarkedToKeep = true;
		GameObject e = Scene.Open("EnchanterPrefab");
		Assert.Equal(new[] { "Sharp Sword ~ 250" }, Labels(e));
		PrimaryData._gold = new IdleNumber(249);
		// A refused click leaves the screen in place, so the dialog is read at once and the sword
		// keeps its name.
		Rows(e)[0].Click();
		Assert.Equal("Not enough gold!", Scene.Dialogs()[0]);
		Assert.Equal("Sharp Sword", sword.Name());
		PrimaryData._gold = new IdleNumber(250);
		e = Click(Rows(e)[0], "EnchanterPrefab");
		Assert.NotEqual("Sharp Sword", sword.Name());
		Assert.Equal(new[] { sword.Name() + " ~ 250" }, Labels(e));
		Assert.Equal(0, PrimaryData._gold.toDouble());
	}

	[Fact]
	public void ManasmithRaisesATierForGoldAndTimeMana()
	{
		Scene.NewGame();
		// The boots at bonus 10 are listed and the helm at bonus 9 is not, which matches the help
		// text's +10 requirement for tier 2.
		Item boots = Inv("Boots/9//of Haste/10");
		Inv("Helm/3///9");
		GameObject m = Scene.Open("ManasmithPrefab");
		Assert.Equal(new[] { "Boots of Haste +10 60.05K GP, 30 TM" }, Labels(m));
		// Gold covers its part of the cost, but with no time mana the click only raises the time
		// mana dialog.
		PrimaryData._gold = new IdleNumber(1e6);
		Rows(m)[0].Click();
		Assert.Equal("Not enough time mana!", Scene.Dialogs()[0]);
		PrimaryData._timeMana = new IdleNumber(31);
		// Raising the boots to tier 2 drops the +10 from their name, and they leave the list.
		m = Click(Rows(m)[0], "ManasmithPrefab");
		Assert.Equal(2, boots.tier);
		Assert.Equal("Boots of Haste", boots.Name());
		Assert.Empty(Rows(m));
		Assert.True(PrimaryData._timeMana.toDouble() < 1);
		m.GetComponent<ManasmithScript>().ClickHelp();
		Assert.Contains("Tier 2: +10 Required", Scene.Dialogs().Last());
	}

	[Fact]
	public void AlchemistPicksThreeStackedOresAndMixesAnIngot()
	{
		// Two iron ores go to the inventory and one to storage, so the ore row must count across
		// both.
		Scene.NewGame();
		PrimaryData._gems = new IdleNumber(10);
		Inv("Iron Ore/600");
		Inv("Sword/1");
		Item stored = new Item("Iron Ore", "", "", Color.white, 600, 1) { location = 5 };
		StorageScript.inventory.Add(stored);
		Inv("Iron Ore/600");
		GameObject a = Scene.Open("AlchemistPrefab");
		AlchemistScript s = a.GetComponent<AlchemistScript>();
		foreach (string count in new[] { "x3", "x2", "" })
		{
			// Slots 1, 2 and 3 are filled in turn; the ore row's count falls from x3 to x2 to
			// blank as each pick takes one ore.
			s.ClickSetItem(count == "x3" ? 1 : count == "x2" ? 2 : 3);
			EngineLoop.RunFrame(0f);
			Assert.Equal(new[] { "Iron Ore" }, Labels(a));
			Assert.Equal(count, Scene.Text(Rows(a)[0].gameObject, "CountText"));
			Rows(a)[0].Click();
		}
		Assert.Equal("Mix ~ 2 Gems", Scene.Text(a, "MixButton/Text"));
		s.ClickMix();
		EngineLoop.RunFrame(0f);
		// Mixing closes the Alchemist, uses up all three ores including the stored one, adds an
		// Iron Ingot after the sword, and takes 2 gems of the 10.
		Assert.Null(GameObject.Find("AlchemistPrefab(Clone)"));
		Assert.Equal(new[] { "Sword", "Iron Ingot" }, InventoryScript.inventory.Select(i => i.Name()));
		Assert.Empty(StorageScript.inventory);
		Assert.Equal(8, PrimaryData._gems.toDouble());
	}

	[Theory]
	[InlineData("Tablet of Power/601////2,Tablet of Power/601////2,Tablet of Power/601////2", 5, "Tablet of Power T3", 0)]
	[InlineData("Ascension Ore/600,Ascension Ore/600,Ascension Ore/600", 5, "Ascension Ingot T1", 3)]
	[InlineData("Ascension Ingot/600,Ascension Ingot/600,Ascension Ingot/600", 5, "Tablet of Ascension T1", 0)]
	[InlineData("Iron Ore/600,Sword/1///95,Iron Ingot/600", 5, "Sword +100 T1", 0)]
	[InlineData("Iron Ore/600,Sword/1///96,Iron Ingot/600", 5, "That combination does not yield any new item!", 5)]
	[InlineData("Helm/3/Sturdy/of Health,Ascension Ingot/600,Elven Helm/3", 5, "Sturdy Elven Helm of Health T1", 0)]
	[InlineData("Sword/1/Sharp/of Haste,Axe/1/Sharp/of Power,Club/1/Quick/of Power", 5, "Sharp Club of Power T1", 0)]
	[InlineData("Elven Helm/3/Sturdy,Helm/3/Sturdy,Cap/3/Light", 5, "That combination does not yield any new item!", 5)]
	[InlineData("Mithril Ingot/600,Mithril Ingot/600,Mithril Ingot/600", 5, "That combination does not yield any new item!", 5)]
	[InlineData("Iron Ore/600,Iron Ore/600,Iron Ore/600", 1, "Not enough gems to perform this recipe!", 1)]
	public void AlchemistRecipes(string items, int gems, string expected, int gemsLeft)
	{
		// The gem counts show the cost: most results leave 0 of 5, the ascension ingot leaves 3,
		// and refusals keep all 5; a sword at +95 mixed with an ore and an ingot reaches +100,
		// while one at +96 is refused.
		Scene.NewGame();
		PrimaryData._gems = new IdleNumber(gems);
		Item[] its = items.Split(',').Select(Inv).ToArray();
		AlchemistScript s = Scene.Open("AlchemistPrefab").GetComponent<AlchemistScript>();
		s.i1 = its[0];
		s.i2 = its[1];
		s.i3 = its[2];
		s.FinishSetItem();
		s.ClickMix();
		// On success the inputs are gone and the result is the only item not among them; on
		// refusal r is null and the expected text is the first dialog. SingleOrDefault fails the
		// test if more than one new item appears.
		Item r = InventoryScript.inventory.Except(its).SingleOrDefault();
		Assert.Equal(expected, r == null ? Scene.Dialogs()[0] : r.Name() + " T" + r.tier);
		Assert.Equal(r == null ? 3 : 1, InventoryScript.inventory.Count);
		Assert.Equal(gemsLeft, PrimaryData._gems.toDouble());
	}

	[Fact]
	public void ItemListPagesAndAHeldArrowRepeats()
	{
		Scene.NewGame();
		// Twenty boots fill four pages of six rows, 6 + 6 + 6 + 2.
		for (int i = 0; i < 20; i++)
			Inv("Boots/9");
		TrainingTests.Panel(TrainingTests.Owned()).ClickEquip();
		EngineLoop.RunFrame(0f);
		GameObject l = Scene.Find("ItemListPrefab(Clone)");
		ItemListScript s = l.GetComponent<ItemListScript>();
		Assert.Equal("1/4", Scene.Text(l, "PageText"));
		Assert.False(Scene.Active(l, "ClickLeft"));
		// Holding arrow button 2 for four 0.1-second frames moves two pages, and the 1-second
		// frame after release moves none, so the list ends on page 3.
		s.onPointerDownRaceButton(2);
		for (int i = 0; i < 4; i++)
			EngineLoop.RunFrame(0.1f);
		s.onPointerUpRaceButton(2);
		EngineLoop.RunFrame(1f);
		Assert.Equal("3/4", Scene.Text(l, "PageText"));
		// The first click reaches page 4; the second, made on the last page, leaves the list there
		// with the right arrow hidden.
		s.ClickRight();
		s.ClickRight();
		EngineLoop.RunFrame(0f);
		Assert.Equal("4/4", Scene.Text(l, "PageText"));
		Assert.Equal(2, Rows(l).Count);
		Assert.False(Scene.Active(l, "ClickRight"));
		s.ClickLeft();
		Assert.Equal("3/4", Scene.Text(l, "PageText"));
	}

	[Theory]
	[InlineData(true, "1/2", 6)]
	[InlineData(false, "1/1", 9)]
	public void StorageStacksConsumablesAndCanShowOnePage(bool paged, string page, int rows)
	{
		// Five consumables stack into a Potion row counting x3 and a Tablet row counting x2, while
		// seven boots stay one row each, 9 rows in all; paged storage shows six per page over two
		// pages.
		GameObject canvas = Scene.NewGame();
		Settings.PagedStorage = paged;
		foreach (string spec in "Potion/600,Tablet/601,Potion/600,Tablet/601,Potion/600".Split(',').Concat(Enumerable.Repeat("Boots/9", 7)))
			StorageScript.inventory.Add(Inv(spec));
		canvas.GetComponent<TownScript>().ClickStorage();
		EngineLoop.RunFrame(0f);
		GameObject l = Scene.Find("ItemListPrefab(Clone)");
		Assert.Equal(page, Scene.Text(l, "PageText"));
		Assert.Equal(rows, Rows(l).Count);
		Assert.Equal(new[] { "x3", "x2", "" }, Rows(l).Take(3).Select(r => Scene.Text(r.gameObject, "CountText")));
	}
}
