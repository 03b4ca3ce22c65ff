/*
 * Checks the hero panel opened from a visitor slot or from an owned bed: recruiting, one-time
 * hire, equip, add to party and release, along with the dialogs each shows when it refuses.
 * Visitor panels come from ClickVisitingHero. Bed panels come from clicking a TavernBedScript in
 * the tavern's owned-hero grid. Each click that opens or closes a screen is followed by a
 * zero-time frame before the result is looked up. Reload resets the engine and statics and starts
 * again from the save, so tests that use it check what was persisted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroPanelTests
{
	static object Get(Type script, string field)
	{
		// Reads a public static field. The building scripts keep their visitors and heroes as
		// statics.
		return script.GetField(field).GetValue(null);
	}

	// A new game with one level-1 hero in a tavern bed, the tavern open and the bed's panel shown.
	static (GameObject tavern, GameObject bed, HeroPanelScript panel) BedPanel(HeroData h = null)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		TavernScript.Heroes.Add(h ?? HeroData.RandomHero(1, false));
		GameObject tavern = Scene.Open("TavernPrefab");
		// The owned-hero grid holds the bed clones. First takes the first one, which is the only
		// hero added here.
		GameObject bed = tavern.transform.Find("Frame/OwnedHeroPanel/Grid").Cast<Transform>().First(t => t.name == "TavernBedPrefab(Clone)").gameObject;
		bed.GetComponent<TavernBedScript>().Click();
		EngineLoop.RunFrame(0f);
		return (tavern, bed, Scene.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>());
	}

	static void Reload()
	{
		// The scene is cleared and then the statics, so Scene.Start rebuilds both from the save
		// folder.
		EngineLoop.Reset();
		Scene.ResetStatics();
		Scene.Start();
	}

	[Theory]
	[InlineData("TavernPrefab", typeof(TavernScript))]
	[InlineData("ForestPrefab", typeof(ForestScript))]
	[InlineData("GraveyardPrefab", typeof(GraveyardScript))]
	[InlineData("FactoryPrefab", typeof(FactoryScript))]
	[InlineData("NestPrefab", typeof(NestScript))]
	public void RecruitingAVisitorPaysAndPutsItInABed(string building, Type script)
	{
		GameObject canvas = Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		GameObject screen = Scene.Open(building);
		HeroData hero = ((HeroData[])Get(script, "visitingHeroes"))[0];
		// 100 gold per level is the exact recruit price this test expects, so the gold text reads
		// "0" afterwards.
		PrimaryData._gold = new IdleNumber(100 * hero.Level);
		// Invoked through reflection because the script type differs per row. Slot 1 is
		// visitingHeroes[0].
		script.GetMethod("ClickVisitingHero").Invoke(screen.GetComponent(script), new object[] { 1 });
		EngineLoop.RunFrame(0f);
		Scene.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>().ClickRecruit();
		EngineLoop.RunFrame(0f);

		Assert.Null(GameObject.Find("CharacterPanelPrefab(Clone)"));
		Assert.Equal("0", Scene.Text(canvas, "ResourcePanel/textGold"));
		Assert.Equal(new[] { hero }, (List<HeroData>)Get(script, "Heroes"));
		// The recruit empties its visitor slot, hides that slot and fills one bed, and the
		// building's MaxBeds gives the "(1/n)" total.
		Assert.Null(((HeroData[])Get(script, "visitingHeroes"))[0]);
		Assert.False(Scene.Active(screen, "Frame/VisitingHeroPanel/Slot1"));
		Assert.EndsWith("(1/" + script.GetMethod("MaxBeds").Invoke(null, null) + ")", Scene.Text(screen, "Frame/textBeds"));
		Assert.Contains(hero.classNum, PrimaryData.unlockedHeroClasses);
		Reload();
		// Only classNum is compared after the reload, because the heroes are new objects rebuilt
		// from the save.
		Assert.Equal(hero.classNum, ((List<HeroData>)Get(script, "Heroes")).Single().classNum);
	}

	[Theory]
	[InlineData(99, 0, "Not enough gold!")]
	[InlineData(1000, 2, "No room for another recruit!")]
	public void RecruitAndEquipRefusedChangeNothing(int gold, int bedsTaken, string message)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		for (int i = 0; i < bedsTaken; i++)
			TavernScript.Heroes.Add(HeroData.RandomHero(1, false));
		GameObject tavern = Scene.Open("TavernPrefab");
		HeroData hero = TavernScript.visitingHeroes[0];
		// The level is pinned to 1, so the first row's 99 gold is one short of 100. In the second
		// row, two tavern heroes fill the two starting beds.
		hero.LevelToLevel(1);
		PrimaryData._gold = new IdleNumber(gold);
		tavern.GetComponent<TavernScript>().ClickVisitingHero(1);
		EngineLoop.RunFrame(0f);
		HeroPanelScript panel = Scene.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>();
		Item sword = new Item("Sword", "", "", Color.white, 1, 1);
		InventoryScript.AddItem(sword, false);
		// Equip on a visitor's panel is refused before recruiting, so no item list opens and the
		// sword stays in the inventory.
		panel.ClickEquip();
		panel.ClickRecruit();
		EngineLoop.RunFrame(0f);

		Assert.Equal(new[] { "Recruit this Hero first!", message }, Scene.Dialogs());
		Assert.Null(GameObject.Find("ItemListPrefab(Clone)"));
		Assert.Equal(new[] { sword }, InventoryScript.inventory);
		Assert.Equal(gold, PrimaryData._gold.toDouble());
		Assert.Equal(bedsTaken, TavernScript.Heroes.Count);
		Assert.Same(hero, TavernScript.visitingHeroes[0]);
		Assert.Empty(PrimaryData.unlockedHeroClasses);
	}

	[Fact]
	public void OneTimeHireTakesTheVisitorAsAFreeGuest()
	{
		GameObject canvas = Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		GameObject tavern = Scene.Open("TavernPrefab");
		// Slot 2 is visitingHeroes[1]. The hire puts that hero in party slot 1 without taking a
		// bed and without spending the starting 100 gold.
		HeroData hero = TavernScript.visitingHeroes[1];
		tavern.GetComponent<TavernScript>().ClickVisitingHero(2);
		EngineLoop.RunFrame(0f);
		Scene.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>().ClickOneTimeHire();
		EngineLoop.RunFrame(0f);

		Assert.Same(hero, PrimaryData.hero1);
		Assert.Equal(hero.ClassName(), Scene.Text(canvas, "PartyPanel/Slot1/textClass"));
		Assert.Null(TavernScript.visitingHeroes[1]);
		Assert.Empty(TavernScript.Heroes);
		Assert.Equal(100, PrimaryData._gold.toDouble());
	}

	[Fact]
	public void BedPanelOffersReleaseAndAddToParty()
	{
		var (_, _, panel) = BedPanel();
		// On a bed panel, the same two buttons read "Release" and "Add to Party".
		Assert.Equal("Release", Scene.Text(panel.gameObject, "Frame/OneTimeHireButton/Text"));
		Assert.Equal("Add to Party", Scene.Text(panel.gameObject, "Frame/RecruitButton/Text"));
		panel.ClickRecruit();
		EngineLoop.RunFrame(0f);

		Assert.Same(TavernScript.Heroes[0], PrimaryData.hero1);
		Assert.Equal(TavernScript.Heroes[0].ClassName(), Scene.Text(GameObject.Find("Canvas"), "PartyPanel/Slot1/textClass"));
		Assert.Null(GameObject.Find("CharacterPanelPrefab(Clone)"));
	}

	[Theory]
	[InlineData(60f, 0, "This Hero is still recovering!")]
	[InlineData(0f, 4, "Your party is full!")]
	public void AddToPartyRefusesRecoveringHeroesAndAFullParty(float recovering, int partySize, string message)
	{
		var (_, _, panel) = BedPanel();
		panel.hero.secondsToRecover = recovering;
		// Four nulls are appended, so indexes 0 to 3 always exist. For example, partySize 0 gives
		// an empty party, and partySize 4 fills every slot.
		HeroData[] guests = Enumerable.Range(0, partySize).Select(i => HeroData.RandomHero(1, false)).Concat(new HeroData[4]).ToArray();
		(PrimaryData.hero1, PrimaryData.hero2, PrimaryData.hero3, PrimaryData.hero4) = (guests[0], guests[1], guests[2], guests[3]);
		panel.ClickRecruit();
		EngineLoop.RunFrame(0f);

		Assert.Equal(new[] { message }, Scene.Dialogs());
		Assert.DoesNotContain(panel.hero, PrimaryData.HeroList());
		Assert.Equal(partySize, PrimaryData.HeroList().Count);
	}

	[Fact]
	public void BedCountsTheRecoveryDown()
	{
		HeroData hero = HeroData.RandomHero(1, false);
		hero.secondsToRecover = 61f;
		var (_, bed, _) = BedPanel(hero);
		// 61 seconds show as "1:01" and one second later as "1:00". After 60 more seconds the
		// level returns and the status image is hidden.
		Assert.Equal("1:01", Scene.Text(bed, "textLevel"));
		Scene.Frames(1f);
		Assert.Equal("1:00", Scene.Text(bed, "textLevel"));
		Scene.Frames(60f);
		Assert.Equal("Lv. 1", Scene.Text(bed, "textLevel"));
		Assert.False(Scene.Active(bed, "Image/StatusImage"));
	}

	[Fact]
	public void ReleaseRefundsEquipmentAndRemovesTheHeroUnlessInThePartyOrTraining()
	{
		HeroData hero = HeroData.RandomHero(1, false);
		hero.weapon = new Item("Sword", "", "", Color.white, 1, 1);
		var (tavern, _, panel) = BedPanel(hero);
		// Release is refused while the hero is hero2 and again while training slot 1 holds it,
		// with the two dialogs in that order. No release dialog opens and nothing is refunded.
		PrimaryData.hero2 = hero;
		panel.ClickOneTimeHire();
		PrimaryData.hero2 = null;
		TrainingScript.SetHero(hero, 1);
		panel.ClickOneTimeHire();
		EngineLoop.RunFrame(0f);
		Assert.Equal(new[] { "This Hero is in your party!", "This Hero is training!" }, Scene.Dialogs());
		Assert.Null(GameObject.Find("FirePrefab(Clone)"));
		Assert.Equal(new[] { hero }, TavernScript.Heroes);
		Assert.Empty(InventoryScript.inventory);

		// With neither hold left, release closes the panel and opens the Fire confirm.
		TrainingScript.RemoveHero(hero);
		panel.ClickOneTimeHire();
		EngineLoop.RunFrame(0f);
		Assert.Null(GameObject.Find("CharacterPanelPrefab(Clone)"));
		FireScript fire = Scene.Find("FirePrefab(Clone)").GetComponent<FireScript>();
		// The second Yes adds nothing more: the heroes list is empty and the inventory holds the
		// weapon once.
		fire.ClickYes();
		fire.ClickYes();
		EngineLoop.RunFrame(0f);

		Assert.Empty(TavernScript.Heroes);
		Assert.Equal(new[] { hero.weapon }, InventoryScript.inventory);
		Assert.Equal("Beds (0/2)", Scene.Text(tavern, "Frame/textBeds"));
		Reload();
		Assert.Empty(TavernScript.Heroes);
		// After the reload the item is a rebuilt object, so it is matched by name.
		Assert.Equal("Sword", InventoryScript.inventory.Single()._name);
	}

	[Fact]
	public void EquipListsWearablesAndPutsTheItemOn()
	{
		Item old = new Item("Club", "", "", Color.white, 1, 1);
		HeroData hero = HeroData.RandomHero(1, false);
		hero.weapon = old;
		var (_, _, panel) = BedPanel(hero);
		Item sword = new Item("Sword", "", "", Color.white, 1, 5);
		// Iron Ore goes in the inventory but not in the list, where the sword is the single row.
		InventoryScript.AddItem(new Item("Iron Ore", "", "", Color.white, 600, 1), false);
		InventoryScript.AddItem(sword, false);
		int attack = hero.attack;
		panel.ClickEquip();
		EngineLoop.RunFrame(0f);
		GameObject list = Scene.Find("ItemListPrefab(Clone)");
		Transform row = list.transform.Find("List/Grid").Cast<Transform>().Single();
		Assert.Equal("Sword", Scene.Text(row.gameObject, "Text"));
		row.GetComponent<ListItemScript>().Click();
		EngineLoop.RunFrame(0f);

		Assert.Same(sword, hero.weapon);
		Assert.True(hero.attack > attack);
		Assert.Equal("Weapon: Sword", Scene.Text(panel.gameObject, "Frame/textWeapon"));
		// The replaced Club returns to the inventory after the Iron Ore, and the list closes after
		// the pick.
		Assert.Equal(new[] { "Iron Ore", "Club" }, InventoryScript.inventory.Select(i => i._name));
		Assert.Equal(1, old.location);
		Assert.Null(GameObject.Find("ItemListPrefab(Clone)"));

		// Equipping a rune fills the rune slot and leaves the weapon in place.
		Item rune = new Item("Rune", "", "", Color.white, (int)ItemType.rune, 1);
		InventoryScript.AddItem(rune, false);
		panel.ClickEquip();
		EngineLoop.RunFrame(0f);
		Scene.Find("ItemListPrefab(Clone)").transform.Find("List/Grid").Cast<Transform>().Single(t => Scene.Text(t.gameObject, "Text") == "Rune").GetComponent<ListItemScript>().Click();
		Assert.Same(rune, hero.rune);
		Assert.Same(sword, hero.weapon);
	}
}
