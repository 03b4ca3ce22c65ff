/*
 * Shows one page of an item list as rows under the "List/Grid" child, with left and right arrows
 * and a "current/total" page label. SetInventory supplies the list, a location code and an equip
 * target, resets to page 1 and rebuilds. Every page change goes through SetPanel, which destroys
 * all rows and builds them again from inventory. In location 11, or in location 5 when the first
 * item is consumable or disabled, consumable and disabled items with equal names share one row
 * with a count. Holding an arrow keeps turning pages from Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
// This class has quite a bit of redundant code, can probably trim a lot of the fat in the panel set things to make it cleaner.
public class ItemListScript : MonoBehaviour
{
    /// <summary>
    /// Page number starting at 1; page p covers indexes (p-1)*numItemsPerPage up to
    /// p*numItemsPerPage-1.
    /// </summary>
    private int currentIndex = 1;
    public int numItemsPerPage = 6;
    /// <summary>
    /// Shared by every instance and also used by JewelerScript through ListItemObject.
    /// </summary>
    public static GameObject _ListItemObject;
    public HeroPanelScript equipTarget;
    /// <summary>
    /// Hold-to-repeat state: the pointer handlers set buttonDown and buttonnumber, and Update
    /// accumulates secondsSincePointerDown while the button is held.
    /// </summary>
    private bool buttonDown;
    private float secondsSincePointerDown;
    private int buttonnumber;

    public static GameObject ListItemObject()
    {
        // The prefab is loaded from Resources only while the cache is empty; later calls reuse the
        // cached object.
        if (_ListItemObject == null)
        {
            _ListItemObject = Resources.Load<GameObject>("ListItemPrefab");
        }
        return _ListItemObject;
    }
    void Start()
    {
        // Covers Start running before SetInventory, so SetPanel gets an empty list instead of
        // null.
        if (inventory == null)
        {
            inventory = new List<Item>();
        }
        SetPanel();
    }
    List<Item> inventory;
    int Location;
    /// <summary>
    /// Location is passed to each row's SetItem and also picks the grouping rule; resetting
    /// currentIndex to 1 keeps the page inside the new list.
    /// </summary>
    public void SetInventory(List<Item> items, int location, HeroPanelScript eqTarget)
    {
        Location = location;
        inventory = items;
        currentIndex = 1;
        this.equipTarget = eqTarget;
        // Location 5 without paged storage fits everything on one page by setting the page size to
        // 1000, and the value stays for later calls.
        if (location == 5 && !Settings.PagedStorage)
        {
            numItemsPerPage = 1000;
        }
        SetPanel();
    }
    public void SetPanel()
    {
        // Rows from the previous page are removed before new ones are added; Destroy takes effect
        // at the end of the frame.
        Transform parent = transform.Find("List").transform.Find("Grid").transform;
        foreach (Transform child in parent)
        {
            GameObject.Destroy(child.gameObject);
        }

        // The grouping test reads inventory[0], so it can only run on a non-empty list.
        if (inventory.Count > 0)
        {
            
            // In location 5 the first item's type decides whether to group, while location 11
            // always groups.
            if ((Location == 5 && (inventory[0].type == (int)Item.TYPE.CONSUMABLE || inventory[0].type == (int)Item.TYPE.DISABLED)) || Location == 11)
            {
                List<Item> list = new List<Item>();
                List<int> counts = new List<int>();
                for (int i = 0; i < inventory.Count; i++)
                {
                    // Linear search of the grouped rows by Name. Only consumable or disabled items
                    // merge, so other items with a repeated name keep their own rows. Two
                    // consumables named A plus one item B give list [A, B] with counts [2, 1].
                    bool has = false;
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (list[j].Name() == inventory[i].Name())
                        {
                            if (inventory[i].type == (int)Item.TYPE.CONSUMABLE || inventory[i].type == (int)Item.TYPE.DISABLED)
                            {
                                counts[j]++;
                                has = true;
                                break;
                            }
                        }
                    }
                    if (!has)
                    {
                        list.Add(inventory[i]);
                        counts.Add(1);
                    }
                }
                // Page window: with currentIndex 2 and 6 per page, i runs from 6 to 11 and stops
                // early at list.Count.
                for (int i = (currentIndex - 1) * (numItemsPerPage); i < list.Count && i - ((currentIndex - 1) * numItemsPerPage) < numItemsPerPage; i++)
                {
                    GameObject t = Instantiate<GameObject>(ItemListScript.ListItemObject());
                    t.transform.Find("Text").transform.GetComponent<Text>().text = "" + list[i].Name();
                    t.transform.Find("Text").transform.GetComponent<Text>().color = list[i].TextColor();
                    t.transform.Find("Image").transform.GetComponent<Image>().sprite = list[i].Image();
                    t.transform.Find("Image").transform.GetComponent<Image>().color = list[i].SpriteColor();
                    t.transform.GetComponent<ListItemScript>().SetItem(list[i], Location);
                    t.transform.GetComponent<ListItemScript>().equipTarget = equipTarget;
                    // Passing false keeps the prefab's local layout inside the grid.
                    t.transform.SetParent(parent, false);
                    // counts matches list by index, and only merged rows get a count label.
                    if (counts[i] > 1)
                    {
                        InventoryScript.SetItemCount(t.GetComponent<ListItemScript>(), counts[i]);
                    }
                }

                // The right arrow hides once this page reaches the end: at 6 per page on page 2,
                // 12 items hide it and 13 items show it.
                if (((currentIndex) * (numItemsPerPage)) >= list.Count)
                {
                    transform.Find("ClickRight").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("ClickRight").gameObject.SetActive(true);
                }

                if (currentIndex <= 1)
                {
                    transform.Find("ClickLeft").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("ClickLeft").gameObject.SetActive(true);
                }
                // Ceiling division: 13 items at 6 per page gives (13+5)/6 = 3 pages.
                int pages = (list.Count + numItemsPerPage - 1) / numItemsPerPage;

                transform.Find("PageText").transform.GetComponent<Text>().text = currentIndex + "/" + pages;
                // Returning here skips the ungrouped rendering below.
                return;
            }
        }
        

        // This uses the same page window as the grouped branch, but over the raw inventory with
        // one row per item.
        for (int i = (currentIndex - 1) * (numItemsPerPage); i < inventory.Count && i - ((currentIndex - 1) * numItemsPerPage) < numItemsPerPage; i++)
        {
            GameObject t = Instantiate<GameObject>(ItemListScript.ListItemObject());
            t.transform.Find("Text").transform.GetComponent<Text>().text = "" + inventory[i].Name();
            t.transform.Find("Text").transform.GetComponent<Text>().color = inventory[i].TextColor();
            t.transform.Find("Image").transform.GetComponent<Image>().sprite = inventory[i].Image();
            t.transform.Find("Image").transform.GetComponent<Image>().color = inventory[i].SpriteColor();

            t.transform.GetComponent<ListItemScript>().SetItem(inventory[i], Location);
            t.transform.GetComponent<ListItemScript>().equipTarget = equipTarget;
            t.transform.SetParent(parent, false);
        }

        if (((currentIndex) * (numItemsPerPage)) >= inventory.Count)
        {
            transform.Find("ClickRight").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("ClickRight").gameObject.SetActive(true);
        }

        if (currentIndex <= 1)
        {
            transform.Find("ClickLeft").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("ClickLeft").gameObject.SetActive(true);
        }
        // An empty list shows "0/0".
        if (inventory.Count > 0)
        {
            int pages = (inventory.Count + numItemsPerPage - 1) / numItemsPerPage;

            transform.Find("PageText").transform.GetComponent<Text>().text = currentIndex + "/" + pages;
        }
        else
        {
            transform.Find("PageText").transform.GetComponent<Text>().text = "0/0";
        }
    }

    void Update()
    {
        if (buttonDown)
        {
            secondsSincePointerDown += Time.deltaTime;
            // While an arrow is held, a page turns about every 0.17 seconds, and the first turn
            // also waits that long.
            if (secondsSincePointerDown > 0.17f)
            {
                if (buttonnumber == 1)
                {
                    ClickLeft();
                }
                else
                {
                    ClickRight();
                }
                secondsSincePointerDown = 0;
            }
        }
        else
        {
            // Reset on release so the next hold starts with a fresh delay.
            secondsSincePointerDown = 0;
        }
    }
    /// <summary>
    /// Button 1 means left, and any other value means right.
    /// </summary>
    public void onPointerDownRaceButton(int button)
    {
        buttonDown = true;
        buttonnumber = button;
    }
    public void onPointerUpRaceButton(int button)
    {
        buttonDown = false;
        buttonnumber = button;
    }
    public void ClickRight()
    {
        // The page only advances while the right arrow is shown, which SetPanel allows only while
        // more items remain.
        if (transform.Find("ClickRight").gameObject.active)
        {
            currentIndex++;
        }
        SetPanel();
    }

    public void ClickLeft()
    {
        // The page never drops below 1; SetPanel runs either way and rebuilds the current page.
        if (currentIndex > 1)
        {
            currentIndex--;
        }
        SetPanel();
    }
}
