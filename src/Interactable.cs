/*
 * PlayerInteraction uses GetObject for distance and GetInteractionSpec for its prompt.
 */
using UnityEngine;

public interface Interactable
{
    void Interact(PlayerInteraction interaction);
    GameObject GetObject();
    string GetInteractionSpec();
}
