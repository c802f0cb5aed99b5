using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DropTable<T>
{
    public List<Drop> drops = new List<Drop>();
    int total;

    public void Init()
    {
        total = 0;
        drops.ForEach(x => total += x.weight);
    }

    /// <summary>
    /// Picks a drop with a chance of its weight over the total; an empty table gives default.
    /// </summary>
    public T GetItem()
    {
        int r = Random.Range(0, total);
        foreach (Drop d in drops)
        {
            if (r < d.weight) return d.item;
            r -= d.weight;
        }
        return default;
    }

    [System.Serializable]
    public class Drop
    {
        public T item;
        public int weight = 1;
    }
}
