/*
 * Builds the panel that lists items eligible for a tier upgrade, with each row priced in GP and
 * TM. Start calls SetItems, which checks the inventory and then every hero's equipment against the
 * same filter and passes each match to AddItem. AddItem clones a list-item prefab under the Grid,
 * marks equipped items with (E) and appends both costs. CloseOpen refreshes the list by replacing
 * the open panel with a new one under the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManasmithScript : MonoBehaviour
{
    Transform grid;
    bool hasItems = false;
    GameObject liPrefab;

    public static IdleNumber UpgradeCost(Item item)
    {
        // Example: tier 1 at level 1 gives an exponent of 1/3*1/2≈0.167, so the cost is
        // 50000*3^0.167≈60046, while tier 0 gives exactly 50000.
        return new IdleNumber(50000 * System.Math.Pow(3, (float)(System.Math.Pow(item.itemLevel, .97) / 3 * item.tier / 2)));
    }
    public static IdleNumber TimeManaUpgradeCost(Item item)
    {
        // Example: level 10 at tier 1 gives 25+10*2^2.5≈81.6.
        return new IdleNumber(25+(item.itemLevel * System.Math.Pow(item.tier+1, 2.5)));
    }
    public static void CloseOpen()
    {

        // A panel must already be open, because Find returns null otherwise and this line throws.
        Destroy(GameObject.Find("ManasmithPrefab(Clone)").gameObject);
        TownScript.objectClicked = true;
        // The new panel runs its own Start, so its list is rebuilt from the current items.
        GameObject panel = (GameObject)Instantiate(Resources.Load("ManasmithPrefab"));
        panel.transform.SetParent(GameObject.Find("Canvas").transform,false);
    }

    void SetItems()
    {
        foreach (Item i in InventoryScript.inventory)
        {
            // Consumables, runes, disabled items, skill gems (type 1000) and shards are never
            // listed; tier 5 items are at the top and excluded.
            if (i.type != (int)Item.TYPE.CONSUMABLE && i.type != (int)ItemType.rune && i.type != (int)Item.TYPE.DISABLED && i.type != 1000 && i.type != (int)ItemType.shard && i.tier < 5 && i.bonusLevel >= RequiredBonusLevel(i.tier))
            {
                hasItems = true;
                AddItem(i, false);
            }
        }
        foreach (HeroData h in PrimaryData.AllHeroesList())
        {
            foreach (Item i in h.AllEquipment())
            {
                // Equipped gear passes the same eligibility test as inventory items but is flagged
                // so its row shows (E).
                if (i.type != (int)Item.TYPE.CONSUMABLE && i.type != (int)Item.TYPE.DISABLED && i.type != 1000 && i.type != (int)ItemType.rune && i.type != (int)ItemType.shard && i.tier < 5 && i.bonusLevel >= RequiredBonusLevel(i.tier))
                {
                    hasItems = true;
                    AddItem(i, true);
                }
            }
        }
    }

    public static int RequiredBonusLevel(int tier)
    {
        // Thresholds are keyed by the current tier, while the help text lists the target tier, so
        // a tier 1 item needs bonus level 10 to reach tier 2.
        if (tier == 1)
        {
            return 10;
        } else if (tier == 2)
        {
            return 50;
        }
        else if (tier == 3)
        {
            return 100;
        }
        else if (tier == 4)
        {
            return 200;
        }
        else
        {
            // Any tier outside 1 to 4 lands here, and tier 5 and above are already excluded by the
            // callers.
            return 1000000;
        }
    }

    public void ClickHelp()
    {
        TextScript.ShowText(
            "Manasmith",
            "The Manasmith upgrades an item's Tier, and resets the item's bonus level to 0.  Each upgrade requires both GP and TM.  In order to upgrade an item, it must have a certain Bonus Level." +
            "\n\nTier 2: +10 Required\nTier 3: +50 Required\nTier 4: +100 Required\nTier 5: +200 Required\n");
    }

    void AddItem(Item i, bool Equipped)
    {
        if (grid == null)
        {
            // Found once through the Frame, InventoryPanel, Scroll View and Grid path, then reused
            // for later rows.
            grid = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
        }
        if (liPrefab == null)
        {
            // The loaded prefab is kept and cloned for every row instead of being looked up each time.
            liPrefab = ItemListScript.ListItemObject();
        }

        GameObject row = Instantiate(liPrefab);


        if (Equipped)
        {
            row.transform.Find("Text").transform.GetComponent<Text>().text = i.Name() + "(E)";
        } else
        {
            row.transform.Find("Text").transform.GetComponent<Text>().text = i.Name();
        }


        row.transform.Find("Text").transform.GetComponent<Text>().text += " " + ManasmithScript.UpgradeCost(i).StringVersionC() + " GP, " + ManasmithScript.TimeManaUpgradeCost(i).StringVersionC() + " TM";



        row.transform.Find("Text").transform.GetComponent<Text>().color = i.TextColor();
        row.transform.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
        row.transform.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();

        row.transform.GetComponent<ListItemScript>().SetItem(i, 9);
        // Passing false keeps the row's local layout relative to the grid instead of keeping its
        // world position.
        row.transform.SetParent(grid, false);
    }


    void Start()
    {
        SetItems();
    }
    void Update()
    {

    }
}
