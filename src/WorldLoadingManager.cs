/*
 * Keeps the loading screen reachable through a static instance and passes its CanvasGroup to Group
 * when Unload runs.
 */
using UnityEngine;

public class WorldLoadingManager : MonoBehaviour
{
    public static WorldLoadingManager instance;
    CanvasGroup group;

    void Awake()
    {
        instance = this;
        // Unload uses this group, so a CanvasGroup must sit on the same object.
        group = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Fades the loading screen out.
    /// </summary>
    public void Unload()
    {
        group.Group(false, 0.5f);
    }
}
