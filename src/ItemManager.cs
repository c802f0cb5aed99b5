/*
 * SpawnItems adds the slot to Inventory and then shows a pickup notice via
 * ItemPickupManager.Instance; Init loads the "Item" ItemScript resource once, guarded by
 * initialized.
 */
using UnityEngine;

public static class ItemManager {
    static ItemScript def_ItemScript;
    static GameStarter gs;
    static bool initialized;

    public static void SpawnItems(ItemSlot item) {
        Init();

        Inventory.PickupItem(item);
        ItemPickupManager.Instance.Pickup(item);
    }

    static void Init() {
        if (initialized) return;
        initialized = true;
        
        def_ItemScript = Resources.Load<ItemScript>("Item");
    }
}
