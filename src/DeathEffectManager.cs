/*
 * Keeps a static Instance set in Awake; Die passes true with 0.75f to Group on this object's
 * CanvasGroup, which is fetched in Start.
 */
using TMPro;
using UnityEngine;

public class DeathEffectManager : MonoBehaviour
{
    public static DeathEffectManager Instance;

    public TextMeshProUGUI text;
    CanvasGroup group;

    void Awake() => Instance = this;
    void Start()
    {
        group = GetComponent<CanvasGroup>();
    }

    public void Die()
    {
        group.Group(true, 0.75f);
    }
}
