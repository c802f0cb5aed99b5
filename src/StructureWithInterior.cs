/*
 * An interactable entrance that saves the game, records its world as the current one, and loads
 * that world's scene once the fader's FadeIn completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;

public class StructureWithInterior : MonoBehaviour, Interactable
{
    public WorldObj World;

    public void Interact(PlayerInteraction player)
    {
        try
        {
            // Kills the tweens on every CanvasGroup first, so UI fades in progress do not run
            // their completion callbacks during the scene change.
            FindObjectsOfType<CanvasGroup>().ToList().ForEach(x => x.DOKill());
            GameManager.Instance.Save();
            SaveSlot.CurrentWorld = World;
            Fader.Instance.FadeIn(() =>
            {
                SceneManager.LoadScene(World.Scene);
            });
        }
        catch
        {
            // An exception thrown by any of these steps shows this message instead.
            CantDoThat.instance.CantDo("Issue loading world...");
        }
    }

    public GameObject GetObject()
    {
        return gameObject;
    }

    public string GetInteractionSpec()
    {
        return "to enter";
    }
}
