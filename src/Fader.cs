/*
 * Persistent full-screen fade image. Start fades from black to clear over 0.3 s. FadeIn goes from
 * clear to opaque in 0.5 s, and FadeOut from opaque black to clear. Each calls its optional onEnd
 * when the tween completes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    public static Fader Instance;
    Image img;

    void Awake() {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        img = GetComponentInChildren<Image>();
        img.color = Color.black;
        img.DOFade(0, 0.3f);
    }

    public void FadeIn(Action onEnd = null) {
        img.color = Color.clear;
        var tween = img.DOFade(1, 0.5f);
        // Callers load the next scene in onEnd, so the screen is fully covered before loading.
        tween.onComplete += () => {
            onEnd?.Invoke();
        };
    }

    public void FadeOut(Action onEnd = null) {
        img.color = Color.black + new Color(0, 0, 0, 1);
        var tween = img.DOFade(0, 0.5f);
        tween.onComplete += () => {
            onEnd?.Invoke();
        };
    }
}
