/*
 * Shows the XP total and the last gain as text; Instance is whichever woke last.
 */
using TMPro;
using UnityEngine;

public class XPDisplay : MonoBehaviour
{
    public static XPDisplay Instance;
    public TextMeshProUGUI text;
    public TextMeshProUGUI addText;

    void Awake() => Instance = this;

    public void UpdateText(int oldXP, int newXP)
    {
        text.text = $"{newXP} XP";
    }

    public void Add(int change)
    {
        addText.text = $"+{change}";
    }
}
