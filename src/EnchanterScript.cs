/*
 * Runs the enchanter menu: it shows the enchanter level and upgrade price, lists inventory items
 * that can be re-enchanted with their costs, and rerolls an item's prefix or suffix. Upgrading
 * spends gold, raises the shared BuilderScript.EnchanterLevel, saves, then replaces the menu
 * prefab so the new instance's Start recomputes every label and the item list. MaxUpgradeLevel
 * ties both the list filter and the affix rolls to the current enchanter level.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnchanterScript : MonoBehaviour {
    public void ClickUpgrade()
    {
        // The price checked and charged is that of the next level, not the current one.
        if (PrimaryData._gold.IsGreaterThanOrEqualTo(UpgradeCost(BuilderScript.EnchanterLevel + 1)))
        {
            PrimaryData._gold.SubtractNumber(UpgradeCost(BuilderScript.EnchanterLevel + 1));
            TownScript.SetResourceTextGlobal();
            BuilderScript.EnchanterLevel++;
            // Saving happens after the level increment, so the saved data already holds the new
            // level.
            new SaveData().Save();
            CloseOpen();
        }
        else
        {
            TextScript.ShowTempLabel("Not enough gold!", 1.5f);
        }
    }
    
    /// <summary>
    /// Levels 2 to 6 have fixed prices; any other level uses 5^(level+5)*5, so level 7 costs 5^12*5
    /// = 1,220,703,125.
    /// </summary>
    IdleNumber UpgradeCost(int level)
    { 
        if (level == 2)
            return new IdleNumber(100000);
        if (level == 3)
            return new IdleNumber(350000);
        if (level == 4)
            return new IdleNumber(850000);
        if (level == 5)
            return new IdleNumber(3500000);
        if (level == 6)
            return new IdleNumber(15000000);

        return new IdleNumber(System.Math.Pow(5, level + 5) * 5);
    }

    public static int MaxUpgradeLevel()
    {
        // Grows faster than linearly: level 3 gives 15 + (int)5.196 = 20, level 4 gives 20 + 8 =
        // 28.
        return BuilderScript.EnchanterLevel * 5 + (int)System.Math.Pow(BuilderScript.EnchanterLevel, 1.5);
    }

    public static void CloseOpen()
    {
        // The open menu is destroyed and a fresh one parented to the Canvas, so its Start rebuilds
        // the texts and the list from the updated level.
        Destroy(GameObject.Find("EnchanterPrefab(Clone)").gameObject);
        TownScript.objectClicked = true;
        GameObject builderMenu = Instantiate(Resources.Load("EnchanterPrefab")) as GameObject;
        builderMenu.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }
    
    public static IdleNumber enchantCost(Item i)
    {
        // Five times the item's value, passed through a double.
        return new IdleNumber(i.Value().toDouble() * 5);
    }

    public static void Enchant(Item i)
    {
        string oldSuffix = i._suffix;
        string oldPrefix = i._prefix;
        // Type 1 rolls weapon affixes and every other type rolls armor affixes. One side is always
        // rerolled; the other side is also rerolled with a 33% chance for weapons and 50% for
        // armor.
        if (i.type == 1)
        {
            if (PrimaryData.Rand.NextDouble() < .5)
            {
                i._prefix = Item.RandomWeaponPrefix(MaxUpgradeLevel());
                if (PrimaryData.Rand.NextDouble() < .33)
                    i._suffix = Item.RandomWeaponSuffix(MaxUpgradeLevel());
            } else
            {
                i._suffix = Item.RandomWeaponSuffix(MaxUpgradeLevel());
                if (PrimaryData.Rand.NextDouble() < .33)
                    i._prefix = Item.RandomWeaponPrefix(MaxUpgradeLevel());
            }
                
        }else
        {
            if (PrimaryData.Rand.NextDouble() < .5)
            {
                i._prefix = Item.RandomArmorPrefix(MaxUpgradeLevel());
                if (PrimaryData.Rand.NextDouble() < .5)
                    i._suffix = Item.RandomArmorSuffix(MaxUpgradeLevel());
            }
            else
            {
                i._suffix = Item.RandomArmorSuffix(MaxUpgradeLevel());
                if (PrimaryData.Rand.NextDouble() < .5)
                    i._prefix = Item.RandomArmorPrefix(MaxUpgradeLevel());
            }
        }
        // Rarity is reset to 1 on every enchant, whatever the item had before.
        i.rarity = 1;
        // If the new rolls left both affixes unchanged, the method calls itself until at least one
        // of them differs.
        if (oldPrefix == i._prefix && oldSuffix == i._suffix)
        {
            Enchant(i);
        }
    }

    void SetItems()
    {
        Transform grid1 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
        Transform grid2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;

        // Starts at -1 so the first listed item gets counter 0 and lands in grid1; items then
        // alternate between the two columns.
        int scrollCounter = -1;
        foreach (Item i in InventoryScript.inventory)
        {
            // Listed items must not be one of the excluded types and must have a bonus within
            // MaxUpgradeLevel. They also cannot be epic or legendary, have sockets, or be marked
            // to keep.
            if (i.type != (int)ItemType.rune && i.type != (int)ItemType.shard && i.type != 1000 && i.type != (int)ItemType.egg && i.type != (int)ItemType.schematic && i.bonusLevel <= MaxUpgradeLevel() && i.rarity != (int)ItemRarity.epic && i.rarity != (int)ItemRarity.legendary && i.numSockets < 1 && !i.MarkedToKeep)
            {
                scrollCounter++;
                GameObject scrollItem = Instantiate(ItemListScript.ListItemObject());
                scrollItem.transform.Find("Text").transform.GetComponent<Text>().text = i.Name() + " ~ " + enchantCost(i).StringVersionC();
                scrollItem.transform.Find("Text").transform.GetComponent<Text>().color = i.TextColor();

                scrollItem.transform.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
                scrollItem.transform.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();

                scrollItem.transform.GetComponent<ListItemScript>().SetItem(i, 4);
                if (scrollCounter % 2 == 0)
                    scrollItem.transform.SetParent(grid1, false);
                else
                    scrollItem.transform.SetParent(grid2, false);
            }
        }
    }

    void Start () {
        transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Enchantable Bonus Level: +" + MaxUpgradeLevel();
        transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Enchanter, Lv. " + BuilderScript.EnchanterLevel;
        transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "Upgrade: " + UpgradeCost(BuilderScript.EnchanterLevel + 1).StringVersionC() + " GP";
        SetItems();
    }
	
	void Update () {
		
	}
}
