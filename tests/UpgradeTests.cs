/*
 * Runs each building's upgrade menu through reflection, so one theory covers every building
 * script. OpenMenu opens a building, calls its ClickUpgrade and returns the shared
 * TavernUpgradePrefab menu. Level reads a static level field, and Open counts Canvas children by
 * name. Tests check costs, levels, gold, dialogs, and which screen stays open.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
	// Opens a building from the town, then its upgrade menu through the building's own ClickUpgrade.
	static GameObject OpenMenu(string building, Type script)
	{
		GameObject screen = Scene.Open(building);
		// Reflection calls ClickUpgrade on whichever script type the theory passes; the zero frame
		// lets the menu appear.
		script.GetMethod("ClickUpgrade").Invoke(screen.GetComponent(script), null);
		EngineLoop.RunFrame(0f);
		return Scene.Find("TavernUpgradePrefab(Clone)");
	}

	static int Level(Type script, string field)
	{
		// The null target works only because the level fields are static, and the cast expects an
		// int.
		return (int)script.GetField(field).GetValue(null);
	}

	static int Open(string name)
	{
		// Only direct Canvas children are counted, so a building opened twice counts as 2.
		return GameObject.Find("Canvas").transform.Cast<Transform>().Count(t => t.name == name);
	}

	[Theory]
	[InlineData("TavernPrefab", typeof(TavernScript), "Beds", "BedQuantityLevel", "Cost: 500", 500, "Beds upgraded!")]
	[InlineData("ForestPrefab", typeof(ForestScript), "Food", "FoodLevel", "Cost: 2.50K", 2500, "Food upgraded!")]
	[InlineData("GraveyardPrefab", typeof(GraveyardScript), "Drinks", "DrinkLevel", "Cost: 12.50K", 12500, "Drinks upgraded!")]
	[InlineData("FactoryPrefab", typeof(FactoryScript), "Stools", "StoolLevel", "Cost: 62.50K", 62500, "Tools upgraded!")]
	[InlineData("NestPrefab", typeof(NestScript), "Beds", "BedQuantityLevel", "Cost: 12.50M", 12500000, "Nests upgraded!")]
	public void UpgradeFromEachBuildingPaysItsCostAndReopensIt(string building, Type script, string trait, string field, string costLabel, double cost, string message)
	{
		GameObject canvas = Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		PrimaryData._gold = new IdleNumber(1e8);
		GameObject menu = OpenMenu(building, script);
		Assert.Equal(costLabel, Scene.Text(menu, "Frame/Upgrade" + trait + "Button/TextCost"));
		Assert.Equal("Lv. 1", Scene.Text(menu, "Frame/Upgrade" + trait + "Button/TextTitle"));

		TavernUpgradeScript upgrade = menu.GetComponent<TavernUpgradeScript>();
		// Method names are Upgrade plus the trait, with Drinks becoming UpgradeDrink. The
		// Factory's Stools row reports "Tools upgraded!".
		typeof(TavernUpgradeScript).GetMethod("Upgrade" + trait.Replace("Drinks", "Drink")).Invoke(upgrade, null);
		upgrade.ClickClose(); // the close button after the upgrade's own close does nothing
		EngineLoop.RunFrame(0f);

		// The level goes from 1 to 2 and gold drops by exactly the cost. Exactly one dialog
		// appears. By 1.5 s the menu is gone and the building is open exactly once.
		Assert.Equal(2, Level(script, field));
		Assert.Equal(1e8 - cost, PrimaryData._gold.toDouble());
		Assert.Equal(PrimaryData._gold.StringVersionC(), Scene.Text(canvas, "ResourcePanel/textGold"));
		Assert.Equal(new[] { message }, Scene.Dialogs());
		Scene.Frames(1.5f);
		Assert.Equal(1, Open(building + "(Clone)"));
		Assert.Null(GameObject.Find("TavernUpgradePrefab(Clone)"));
	}

	[Fact]
	public void UpgradeWithTooLittleGoldChangesNothing()
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		PrimaryData._gold = new IdleNumber(499);
		GameObject menu = OpenMenu("TavernPrefab", typeof(TavernScript));
		// At 499 against a 500 cost nothing changes; one dialog appears and the menu stays open.
		menu.GetComponent<TavernUpgradeScript>().UpgradeBeds();
		EngineLoop.RunFrame(0f);

		Assert.Equal(1, TavernScript.BedQuantityLevel);
		Assert.Equal(499, PrimaryData._gold.toDouble());
		Assert.Equal(new[] { "Not enough gold!" }, Scene.Dialogs());
		Assert.NotNull(GameObject.Find("TavernUpgradePrefab(Clone)"));
	}

	[Theory]
	[InlineData("TavernPrefab", typeof(TavernScript))]
	[InlineData("ForestPrefab", typeof(ForestScript))]
	public void MaxedUpgradesShowMaxAndHideTheirButton(string building, Type script)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		// Both scripts have these two fields. Seven beds and six stools read MAX and hide their
		// buttons, while Food stays shown.
		script.GetField("BedQuantityLevel").SetValue(null, 7);
		script.GetField("StoolLevel").SetValue(null, 6);
		GameObject menu = OpenMenu(building, script);

		foreach (string trait in new[] { "Beds", "Stools" })
		{
			Assert.Equal("MAX", Scene.Text(menu, "Frame/Upgrade" + trait + "Button/TextCost"));
			Assert.False(Scene.Active(menu, "Frame/Upgrade" + trait + "Button"));
		}
		Assert.True(Scene.Active(menu, "Frame/UpgradeFoodButton"));
	}

	[Theory]
	[InlineData("TavernPrefab", typeof(TavernScript), "Tavern Upgraded!", "Legionnaire")]
	[InlineData("ForestPrefab", typeof(ForestScript), "Forest Upgraded!", "Bear")]
	[InlineData("GraveyardPrefab", typeof(GraveyardScript), "Graveyard Upgraded!", "Vampire")]
	[InlineData("FactoryPrefab", typeof(FactoryScript), "Factory Upgraded!", "Gadgeteer")]
	public void TheLastUpgradeToANewLevelAnnouncesNewHeroes(string building, Type script, string title, string newClass)
	{
		GameObject canvas = Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		PrimaryData._gold = new IdleNumber(1e8);
		// With the other three traits at 2, a bed upgrade completes the level. That brings one
		// TextPrefab dialog naming the building and a new hero class.
		foreach (string field in new[] { "StoolLevel", "FoodLevel", "DrinkLevel" })
			script.GetField(field).SetValue(null, 2);
		GameObject menu = OpenMenu(building, script);
		menu.GetComponent<TavernUpgradeScript>().UpgradeBeds();
		EngineLoop.RunFrame(0f);

		Transform dialog = canvas.transform.Cast<Transform>().Single(t => t.name == "TextPrefab(Clone)");
		Assert.Equal(title, dialog.Find("TextTitle").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Contains(newClass, dialog.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
	}
}
