/// <summary>
/// A stack of one item and how many of it there are.
/// </summary>
[System.Serializable]
public class ItemSlot
{
    public ItemObj item;
    public int amount;

    public ItemSlot(ItemObj item, int amount)
    {
        this.item = item;
        this.amount = amount;
    }
}
