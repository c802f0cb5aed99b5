/*
 * Item asset: its description, sprite and one of three categories.
 */
using UnityEngine;

public class ItemObj : ScriptableObject
{
    public enum Category { Material, Weapon, Consumable }

    public string description;
    public Sprite sprite;
    public Category category;
}
