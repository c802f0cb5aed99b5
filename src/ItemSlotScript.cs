/*
 * One inventory grid cell. UpdateSlot finds its image and amount text on first use and draws the
 * slot, treating null as empty. The "Empty" sprite is loaded once and shared by all cells. Click,
 * Hover and StopHover forward to actions the owner assigns.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotScript : MonoBehaviour
{
    Image itemImage;
    TextMeshProUGUI amount;
    bool init;

    ItemSlot item = null;
    static Sprite empty;
    static bool sInit;

    static void SInit() {
        empty = Resources.Load<Sprite>("Empty");
        sInit = true;
    }

    void Init() {
        // Index 1 takes the second Image found, so the cell needs at least two Images and the
        // first is skipped.
        itemImage = GetComponentsInChildren<Image>()[1];
        amount = GetComponentInChildren<TextMeshProUGUI>();
        init = true;
        
        if (!sInit) SInit();
        // init is already true here, so this UpdateSlot call does not re-enter Init.
        UpdateSlot(item);
    }

    public void UpdateSlot (ItemSlot slot) {
        if (!init) Init();
        if (slot == null) {
            // Amount -1 marks an empty slot and gives an empty amount text.
            slot = new ItemSlot(null, -1);
        }
        itemImage.sprite = slot.item?.sprite;
        if (slot.item == null) itemImage.sprite = empty;

        string res = slot.amount.ToString();
        if (slot.amount == -1) res = "";

        amount.text = res ?? "";
        item = slot;
    }

    public Action click;
    public void Click() {
        click?.Invoke();
    }
    
    public Action hover;
    public void Hover() {
        hover?.Invoke();
    }

    public Action stophover;
    public void StopHover() {
        stophover?.Invoke();
    }
}
