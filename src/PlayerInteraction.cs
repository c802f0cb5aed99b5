/*
 * Each frame finds the nearest Interactable within reach, updates the shared prompt through
 * InteractionManager only when that choice changes, and runs it when the player's Interact action
 * starts.
 */
using System.Linq;
using UnityEngine;

public class PlayerInteraction : MonoBehaviour
{
    public float reach = 1.5f;
    Interactable current;

    void Start()
    {
        // Reads PlayerInput, which Player.Spawned sets, so this Start needs the player already
        // spawned.
        GetComponent<Player>().PlayerInput.UI.Interact.started += _ => current?.Interact(this);
    }

    void Update()
    {
        // The nearest Interactable within reach shows the prompt; the prompt changes only when it does.
        float Distance(Interactable x) => Vector2.Distance(x.GetObject().transform.position, transform.position);
        // With reach 1.5, an object 1.2 away beats one 1.4 away; one 2 away is ignored, and
        // current becomes null.
        Interactable nearest = FindObjectsOfType<MonoBehaviour>().OfType<Interactable>().OrderBy(Distance).FirstOrDefault(x => Distance(x) <= reach);
        if (nearest == current) return;

        current = nearest;
        if (current == null) InteractionManager.Instance.StopInteracting();
        else InteractionManager.Instance.Interact(current.GetInteractionSpec());
    }
}
