/*
 * Debug overlay toggled by the shared InputManager.Input's ToggleDebug action. While shown, a
 * coroutine writes the frame rate every half second; when hidden, the coroutine is stopped. The
 * PauseEditor action calls Debug.Break.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class FPSText : MonoBehaviour
{
    TextMeshProUGUI text;
    bool troll;
    Coroutine update;

    void Start()
    {
        InputMaster c = InputManager.Input;

        // Uses the shared InputManager.Input instead of a new InputMaster; both handlers are removed
        // in OnDisable.
        c.UI.ToggleDebug.started += Toggle;
        c.UI.PauseEditor.started += Pause;
        
        text = GetComponent<TextMeshProUGUI>();
    }

    bool open;

    IEnumerator UpdateText() {
        while (true)
        {
            // Example: an unscaled frame time of 0.016 s gives 62.5, shown as 62; it samples one
            // frame per tick, not an average.
            text.text = $"{(int)(1 / Time.unscaledDeltaTime)}";
            // WaitForSeconds runs on scaled time, so with Time.timeScale at 0 the text stops
            // refreshing.
            yield return new WaitForSeconds(0.5f);
        }
    }

    void Toggle(InputAction.CallbackContext c) {
        open = !open;
        text.enabled = open;

        if (open) update = StartCoroutine(UpdateText());
        else {
            // Check coroutine, if null then return
            if (update != null) {
                StopCoroutine(update);
                update = null;
            }
        }
    }

    void Pause(InputAction.CallbackContext c) {
        Debug.Break();
    }

    /// <summary>
    /// The shared input object outlives this component, so both handlers must be removed here.
    /// </summary>
    void OnDisable() {
        InputManager.Input.UI.ToggleDebug.started -= Toggle;
        InputManager.Input.UI.PauseEditor.started -= Pause;
    }
}
