/*
 * An interactable NPC that, unless dialogue is already playing, speaks its first dialogue entry
 * labelled with the NPC asset's name, while the prompt text uses the separate Name field.
 */
using UnityEngine;

public class NpcScript : MonoBehaviour, Interactable
{
    public string Name;
    public NPC npc;
    public void Interact(PlayerInteraction interaction)
    {
        if (DialogueManager.speaking)
            return;
        var d = npc.Dialogue[0];
        d.npcName = npc.name;
        DialogueManager.instance.Speak(d);

    }

    public GameObject GetObject()
    {
        return gameObject;
    }

    public string GetInteractionSpec()
    {
        return "to speak to " + Name;
    }
}
