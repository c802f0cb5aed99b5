using UnityEngine;

[System.Serializable]
public class ItemDrop
{
    public ItemObj item;
    public int min = 1;
    public int max = 1;

    /// <summary>
    /// A new slot each time, since the inventory changes the slots it keeps.
    /// </summary>
    public ItemSlot GetItem() => new ItemSlot(item, Random.Range(min, max + 1));
}
