/*
 * Global player state held in static fields: the item list, the five named stats and the XP total.
 * PickupItem and PickupItems raise InventoryUpdate after changing the list; Sort does not, so
 * callers redraw themselves. Setting XP reports the old and new values to XPDisplay.Instance
 * before storing. CurrentLevel is the sum of all stat levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class Inventory
{
    public static System.Action InventoryUpdate;

    public static List<ItemSlot> ItemInventory = new List<ItemSlot>() { };
    private static int xp;

    public static ItemSlot GetSlot(int index) {
        // An index at or beyond Count returns null, which slot views draw as an empty cell.
        if (index >= ItemInventory.Count) return null;
        return ItemInventory[index];
    }

    public static void PickupItem(ItemSlot slot) {
        // Items are matched by reference, so picking up 3 of an item already held as 5 leaves one
        // slot of 8; a new item stores the passed slot object itself.
        int index = ItemInventory.FindIndex(x => x.item == slot.item);
        if (index != -1) ItemInventory[index].amount += slot.amount;
        else ItemInventory.Add(slot);
        
        InventoryUpdate?.Invoke();
    }

    /// <summary>
    /// Same merge as PickupItem, but InventoryUpdate is raised once for the whole batch.
    /// </summary>
    public static void PickupItems(List<ItemSlot> slots) {
        slots.ForEach(slot => {
            int index = ItemInventory.FindIndex(x => x.item == slot.item);
            if (index != -1) ItemInventory[index].amount += slot.amount;
            else ItemInventory.Add(slot);
        });
        InventoryUpdate?.Invoke();
    }

    public enum InventorySortMode { Category, Amount }
    public static void Sort (InventorySortMode sort) {
        switch (sort)
        {
            case InventorySortMode.Category:
                // List.Sort is not stable, so items of the same category can swap places between
                // sorts; the Amount mode sorts ascending.
                ItemInventory.Sort((x, y) => x.item.category.CompareTo(y.item.category));
                break;
            case InventorySortMode.Amount:
                ItemInventory.Sort((x, y) => x.amount.CompareTo(y.amount));
                break;
            default:
                break;
        }
    }
    
    public static List<Stat> Stats = new Stat[]
    {
        new Stat
        {
            Name = "Strength",
            Level = 0
        },
        new Stat
        {
            Name = "Agility",
            Level = 0
        },
        new Stat
        {
            Name = "Control",
            Level = 0
        },
        new Stat
        {
            Name = "Enchantment",
            Level = 0, 
        },
        new Stat {
            Name = "Fortune",
            Level = 0
        }
    }.ToList();

    public static System.Action UpdateStats;
    public static int LevelStartCost = 12;
    public static float LevelCostIncrease = 1.08f;
    
    public static int XP
    {
        get => xp;
        set {
            var StatsPanel = XPDisplay.Instance;
            if (StatsPanel != null) {
                // The old value is read before xp is overwritten; going from 40 to 55 passes 40
                // and 55 to UpdateText and 15 to Add.
                StatsPanel.UpdateText(xp, value);
                StatsPanel.Add(value-xp);
            }
            xp = value;
        }
    }

    public static int CurrentLevel {
        get {
            int x = 0;
            // Example: levels 2, 0, 1, 0, 3 give a CurrentLevel of 6.
            Stats.ForEach(z => x += z.Level);
            return x;
        }
    }

    public const string STRENGTH = "Strength";
    public const string AGILITY = "Agility";
    public const string CONTROL = "Control";
    public const string ENCHANTMENT = "Enchantment";
    public const string FORTUNE = "Fortune";
    public static Stat GetStat(string name) {
        // Names must match exactly; the constants mirror the names in Stats, and Find returns null
        // for an unknown name.
        return Stats.Find(x => x.Name == name);
    }
}

[System.Serializable] public class Stat {
    public string Name;
    public int Level;
}
