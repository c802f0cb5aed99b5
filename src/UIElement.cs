/*
 * Keeps an open flag and fades its own CanvasGroup in or out over 0.15 s on Open and Close. The
 * static helpers scan every UIElement in the scene to close any open one or to ask whether one is
 * open.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// A window that opens and closes by fading its own CanvasGroup.
/// </summary>
public class UIElement : MonoBehaviour
{
    protected CanvasGroup group;
    public bool IsOpen { get; private set; }

    /// <summary>
    /// The CanvasGroup must be on the same object by Awake, or Open and Close have no group to
    /// fade.
    /// </summary>
    void Awake() => group = GetComponent<CanvasGroup>();

    public virtual void Open()
    {
        IsOpen = true;
        group.Group(true, 0.15f);
    }

    public virtual void Close()
    {
        IsOpen = false;
        group.Group(false, 0.15f);
    }

    public virtual void Toggle()
    {
        if (IsOpen) Close();
        else Open();
    }

    public static void CloseAllUIElements()
    {
        foreach (UIElement e in FindObjectsOfType<UIElement>())
            if (e.IsOpen) e.Close();
    }

    public static bool IsUIElementOpen => FindObjectsOfType<UIElement>().Any(x => x.IsOpen);
}
