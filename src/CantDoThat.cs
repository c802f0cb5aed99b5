/*
 * Shows a short "can't do" message on an overlay that persists across scene loads. CantDo sets the
 * text and passes true to Group on the child CanvasGroup. A coroutine then waits the given seconds
 * and passes false. A new call stops the pending coroutine first, so only the latest message's
 * timer hides the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CantDoThat : MonoBehaviour
{
    public static CantDoThat instance;

    TextMeshProUGUI cantText;
    CanvasGroup cantGroup;
    Coroutine cant;

    void Start() {
        cantText = GetComponentInChildren<TextMeshProUGUI>();
        cantGroup = GetComponentInChildren<CanvasGroup>();
    }

    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CantDo(string text, float wait = 0.75f) {
        cantText.text = text;

        // Coroutine handling
        if (cant != null) {
            StopAllCoroutines();
            cant = null;
        }
        cant = StartCoroutine(CantCoroutine(wait));
        cantGroup.Group(true, 0.15f);
    }

    private IEnumerator CantCoroutine(float del) {
        yield return new WaitForSeconds(del);
        cantGroup.Group(false, 0.15f);
    }
}
