/*
 * Map screen: Start takes its CanvasGroup, closes it, and binds the Map input to Toggle. Toggle
 * does nothing when another UIElement is open and this one is closed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class MapManager : UIElement
{
    InputMaster input;

    void Start()
    {
        group = GetComponent<CanvasGroup>();
        Close();

        input = new InputMaster();
        input.Enable();
        input.UI.Map.started += _ => { Toggle(); };
    }

    public override void Toggle()
    {
        if (UIElement.IsUIElementOpen && !IsOpen) return;
        base.Toggle();
    }

    void OnDestroy() {
        input.Dispose();
    }
}
