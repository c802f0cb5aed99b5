using UnityEngine;

/// <summary>
/// The item as it lies in the world, loaded from the "Item" resource.
/// </summary>
public class ItemScript : MonoBehaviour { }
