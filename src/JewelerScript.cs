/*
 * Runs the jeweler screen: it lists rune items whose bonus level is below a cap, shows the gold
 * cost of raising each by the chosen step, and sells raises of the jeweler's own level. The cap
 * comes from BuilderScript.JewelerLevel. A change to the step or level does not update the screen
 * in place. CloseOpen destroys the screen object and creates a new one, and its Start rebuilds
 * everything from the static interval and the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class JewelerScript : MonoBehaviour
{

    /// <summary>
    /// The step is 1, 5 or 10 levels, or 0 for as many as the cap allows. It is static so it
    /// survives CloseOpen recreating the screen.
    /// </summary>
    public static int interval = 1;
    /// <summary>
    /// SetItems sets this when it adds any row, and Start picks the description text from it.
    /// </summary>
    private bool hasItems = false;
    public void ClickInterval(int num)
    {
        interval = num;
        CloseOpen();
    }
    public void ClickUpgrade()
    {
        // The next level's cost is checked before anything is subtracted, so gold is never taken
        // without enough.
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(UpgradeCost(BuilderScript.JewelerLevel + 1)))
        {
            TextScript.ShowTempLabel("Not enough gold!", 1.5f);
            return;
        }
        PrimaryData._gold.SubtractNumber(UpgradeCost(BuilderScript.JewelerLevel + 1));
        TownScript.SetResourceTextGlobal();
        // The level is raised before saving and before CloseOpen, so both the saved data and the
        // rebuilt screen reflect the new level and cap.
        BuilderScript.JewelerLevel++;
        SaveData save = new SaveData();
        save.Save();
        CloseOpen();
    }

    IdleNumber UpgradeCost(int level)
    {
        // Levels 2 to 5 have fixed prices; any other level uses the formula below.
        if (level == 2)
        {
            return new IdleNumber(100000);
        }
        if (level == 3)
        {
            return new IdleNumber(600000);
        }
        if (level == 4)
        {
            return new IdleNumber(4000000);
        }
        if (level == 5)
        {
            return new IdleNumber(40000000);
        }

        // The cost is 2 * 5^(level+5), so level 6 costs 2 * 48,828,125 = 97,656,250.
        return new IdleNumber(System.Math.Pow(5, level + 5.0) * 2.0);
    }

    /// <summary>
    /// Adds ValueAtBonus once for each level the step passes through, starting at the item's
    /// current bonusLevel.
    /// </summary>
    public static IdleNumber intervalCost(Item item, int interval)
    {
        double sum = 0;
        // Interval 0 sums from the current bonus level up to the cap minus one, so bonusLevel 3
        // with cap 11 covers levels 3 to 10. A rune already at the cap costs 0.
        if (interval == 0)
        {
            for (double i = 0; (item.bonusLevel + i) < MaxUpgradeLevel(); i++)
            {
                sum += item.ValueAtBonus(item.bonusLevel + i);
            } 
        }
        else
        {
            // A fixed step sums levels bonusLevel to bonusLevel+interval-1, so bonusLevel 3 with
            // interval 5 adds the values at 3, 4, 5, 6 and 7.
            for (int i = interval; i > 0; i--)
            {
                sum += item.ValueAtBonus(item.bonusLevel + i - 1);
            }
        }
        
        return new IdleNumber(sum);
    }
    /// <summary>
    /// Counts how many consecutive levels the current gold covers, without spending any of it.
    /// </summary>
    public static double maxUpgradeNumber(Item item) {
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(item.ValueAtBonus(item.bonusLevel))))
        {
            return 0;
        }
        double max = 0;
        // gold is a running total. After max is incremented, the value at bonusLevel+max is added,
        // so each check compares the cost of the first max+1 levels. The loop stops at the cap or
        // once that total exceeds the gold held.
        for (double gold = item.ValueAtBonus(item.bonusLevel); (item.bonusLevel + max < MaxUpgradeLevel() && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(gold))); max++, gold += item.ValueAtBonus(item.bonusLevel + max))
        {
        }
        return max;
    }
    public static int MaxUpgradeLevel()
    {
        // The cap is 2L + floor(L^1.5): level 3 gives 6 + 5 = 11, and level 4 gives 8 + 8 = 16.
        return BuilderScript.JewelerLevel * 2 + (int)Mathf.Pow(BuilderScript.JewelerLevel,1.5f);
    }

    /// <summary>
    /// Expects a live "JewelerPrefab(Clone)" in the scene and replaces it with a new instance under
    /// Canvas, so Start runs again.
    /// </summary>
    public static void CloseOpen()
    {
        Destroy(GameObject.Find("JewelerPrefab(Clone)").gameObject);
        TownScript.objectClicked = true;
        GameObject temp = (GameObject)Instantiate(Resources.Load("JewelerPrefab"));
        temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }



    void SetItems()
    {
        Transform grid1 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;        
        Transform grid2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;
        // Starts at -1 so the first row gets index 0. Even indexes go to the first grid and odd
        // ones to the second, which alternates the rows between two columns.
        int itemsAdded = -1;
        foreach (Item item in InventoryScript.inventory)
        {
            if (item.type == (int)ItemType.rune)
            {
                // An inventory rune needs to be one level below the cap and have room for the
                // whole fixed step; equipped runes below only need one free level.
                if (item.bonusLevel + 1 <= MaxUpgradeLevel())
                {
                    if (!(interval == 0 && item.bonusLevel == MaxUpgradeLevel()))
                    {
                        if (item.bonusLevel + interval <= MaxUpgradeLevel())
                        {
                            hasItems = true;
                            itemsAdded++;
                            GameObject temp = Instantiate<GameObject>(ItemListScript.ListItemObject());
                            temp.transform.Find("Text").transform.GetComponent<Text>().text = "" + item.Name() + " ~ " + intervalCost(item, interval).StringVersionC();
                            temp.transform.Find("Text").transform.GetComponent<Text>().color = item.TextColor();
                            temp.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                            temp.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();

                            // Each row is given location 6.
                            temp.transform.GetComponent<ListItemScript>().SetItem(item, 6);
                            if (itemsAdded%2 == 0)
                            {
                                temp.transform.SetParent(grid1, false);
                            }
                            else
                            {

                                temp.transform.SetParent(grid2, false);
                            }
                        }
                    }
                }
            }
            
        }
        foreach (HeroData h in PrimaryData.AllHeroesList())
        {
            foreach (Item item in h.AllEquipment())
            {
                if (item.type == (int)ItemType.rune)
                {
                    if (item.bonusLevel + 1 <= MaxUpgradeLevel())
                    {
                        hasItems = true;
                        itemsAdded++;
                        GameObject temp = Instantiate<GameObject>(ItemListScript.ListItemObject());
                        // "(E)" marks equipped runes. They share itemsAdded, so the column
                        // alternation carries on from the inventory rows.
                        temp.transform.Find("Text").transform.GetComponent<Text>().text = "" + item.Name() + "(E) ~ " + intervalCost(item, interval).StringVersionC();
                        temp.transform.Find("Text").transform.GetComponent<Text>().color = item.TextColor();
                        temp.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                        temp.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();

                        temp.transform.GetComponent<ListItemScript>().SetItem(item, 6);
                        if (itemsAdded % 2 == 0)
                        {
                            temp.transform.SetParent(grid1, false);
                        }
                        else
                        {
                            temp.transform.SetParent(grid2, false);
                        }
                    }
                }
            }
        }
    }
    void Start()
    {
        SetItems();
        // The description shows the cap either way, and only its wording depends on whether any
        // rune was listed.
        if (hasItems)
        {
            transform.Find("TextDescription").transform.GetComponent<Text>().text = "" + "Maximum Bonus Level: +" + MaxUpgradeLevel();
        }
        else
        {
            transform.Find("TextDescription").transform.GetComponent<Text>().text = "" + "No eligible upgrades in inventory! (Max: + "+MaxUpgradeLevel()+")";
        }
        transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "" + "Jeweler, Lv. " + BuilderScript.JewelerLevel;
        transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "" + "Upgrade: " + UpgradeCost(BuilderScript.JewelerLevel + 1).StringVersionC() + " GP";
        // All four interval buttons are greyed, then the one matching interval is tinted green;
        // any other interval value leaves all four grey.
        transform.Find("IntervalButton").transform.GetComponent<Image>().color = new Color(.5f,.5f,.5f);
        transform.Find("IntervalButton5").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        transform.Find("IntervalButton10").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        transform.Find("IntervalButtonMax").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        switch (interval)
        {
            case 0:
                transform.Find("IntervalButtonMax").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f);
                break;
            case 1:
                transform.Find("IntervalButton").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f);
                break;
            case 5:
                transform.Find("IntervalButton5").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f);
                break;
            case 10:
                transform.Find("IntervalButton10").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
