/*
 * Each Pickup instantiates an ItemPickupSlot under this transform showing the amount and the item
 * name at 90% size, with the sprite. After 1.275 s it starts a 0.65 s hide through Group and
 * destroys the notice in its callback.
 */
using DG.Tweening;
using UnityEngine;

public class ItemPickupManager : MonoBehaviour
{
    public static ItemPickupManager Instance;
    public ItemPickupSlot defaultSlot;
    
    void Awake() => Instance = this;
    
    public void Pickup(ItemSlot item) {
        string content = $"{item.amount} <size=90%>{item.item.name}";
        ItemPickupSlot slot = Instantiate(defaultSlot, transform);
        slot.Init(content, item.item.sprite);

        this.DOAfter(() => {
            slot.group.Group(false, 0.65f, () => {
                Destroy(slot.gameObject);
            });
        }, 1.275f);
    }
}
