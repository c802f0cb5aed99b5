using UnityEngine;

/// <summary>
/// Base of the items the player holds in the hand.
/// </summary>
public abstract class HandScript : MonoBehaviour { }
