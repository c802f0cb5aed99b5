/*
 * Inventory window with a fixed grid of 70 slot objects built in Start, each showing
 * Inventory.GetSlot at its own index. The Inventory input toggles it unless another UIElement is
 * open. Opening the window and every InventoryUpdate sort by category and redraw all slots.
 * Hovering fills the info panel, or hides it for an empty index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class InventoryScript : UIElement
{
    [Header("Defaults")]
    public GameObject itemSlot;
    [Header("References")]
    public Transform slotParent;
    public InfoPanelScript info;

    const int MAX_SLOTS = 70;
    InputMaster input;
    List<ItemSlotScript> slots = new List<ItemSlotScript>();

    void Start () {
        input = new InputMaster();
        input.Enable();
        input.UI.Inventory.started += (z) => { Toggle(); };

        for (int i = 0; i < MAX_SLOTS; i++)
        {
            // index keeps this slot's own number for its hover.
            int index = i;
            GameObject g = Instantiate(itemSlot, slotParent);
            ItemSlotScript c = g.GetComponent<ItemSlotScript>();
            
            c.UpdateSlot(Inventory.GetSlot(i));
            c.hover = () => OnHover(index);
            c.stophover = () => info.Show(false);
            slots.Add(c);
        }

        Inventory.InventoryUpdate += UpdateInventory;
    }

    void OnDisable() {
        Inventory.InventoryUpdate -= UpdateInventory;
        input.Dispose();
    }

    public override void Toggle()
    {
        // Refusing to open while another UIElement is open keeps one open at a time; closing this
        // one still goes through.
        if (UIElement.IsUIElementOpen && !IsOpen) return;

        base.Toggle();
        if (IsOpen) UpdateInventory();
    }

    private void UpdateInventory() {
        // After sorting, cell i shows the i-th item in category order, and items beyond the 70th
        // get no cell.
        Inventory.Sort(Inventory.InventorySortMode.Category);
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].UpdateSlot(Inventory.GetSlot(i));
        }
    }

    void OnHover (int i) {
        // Hover reads the same sorted list the cells were drawn from, so the index matches the
        // hovered cell.
        ItemSlot s = Inventory.GetSlot(i);
        
        if (s == null) {
            info.Show(false);
            return;
        }
        
        info.UpdateItem(s.item);
        info.Show(true);
    }
}
