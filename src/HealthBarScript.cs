/*
 * Drives a health bar made of two sliders: slider jumps straight to the new hp while smoothSlider
 * tweens there over 0.7 s. The smooth bar's image is tinted from cnames according to the
 * DamageInfo flags. The instance marked isPlayer becomes the static Instance and also sets its
 * width to max.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Player;

public class HealthBarScript : MonoBehaviour
{
    public static HealthBarScript Instance;
    public bool isPlayer;
    public Slider slider;

    [Header("Smooth")]
    public Slider smoothSlider;
    public Image sslImage;
    public List<ColorName> cnames;

    RectTransform rect;
    bool init;

    void Awake() {
        if (!isPlayer) return;
        Instance = this;
    }

    public void UpdateHP(int hp, int max, DamageInfo info = null) {
        // Init fetches the RectTransform lazily, so UpdateHP works even when called before this
        // object's Start.
        if (!init) Init();
        if (info == null) info = new DamageInfo();

        slider.maxValue = max;
        slider.value = hp;
        // cnames must contain entries named "Normal", "Burn" and "Freeze"; Find returns null for a
        // missing name and reading .color would then throw.
        Color c = cnames.Find(x => x.name == "Normal").color;
        // Burn wins over freeze when both flags are set.
        if (info.burn) c = cnames.Find(x => x.name == "Burn").color;
        else if (info.freeze) c = cnames.Find(x => x.name == "Freeze").color;
        sslImage.color = c;
        smoothSlider.maxValue = max;
        smoothSlider.DOValue(hp, 0.7f, snapping: false);

        if (!isPlayer) return;
        // Example: max 150 makes the bar 150 units wide, one unit per hit point.
        rect.sizeDelta = new Vector2(max, rect.sizeDelta.y);
    }

    private void Init() {
        rect = GetComponent<RectTransform>();
        init = true;
    }

    [Serializable]
    public class ColorName
    {
        public string name;
        public Color color = Color.white;
    }
}
