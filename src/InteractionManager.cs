/*
 * Interaction prompt: Interact writes the KBE sprite, the action text and a period, then passes
 * true to Group; StopInteracting passes false. Example: Interact("to open") shows "<sprite
 * name="KBE"> to open.".
 */
using UnityEngine;
using TMPro;

public class InteractionManager : MonoBehaviour
{
    public static InteractionManager Instance {get; private set; }
    TextMeshProUGUI tmp;

    public CanvasGroup group;

    void Awake() => Instance = this;
    void Start()
    {
        tmp = GetComponentInChildren<TextMeshProUGUI>();
    }

    public void Interact(string action = "to interact") {
        tmp.text = $"<sprite name=\"KBE\"> {action}.";
        group.Group(true, 0.15f);
    }

    public void StopInteracting() {
        group.Group(false, 0.15f);
    }
}
