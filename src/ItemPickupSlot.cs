/*
 * Fills a pickup notice with the item sprite and text and passes true to its CanvasGroup's Group.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemPickupSlot : MonoBehaviour
{
    public Image itemSprite;
    public TextMeshProUGUI text;
    public CanvasGroup group;

    public void Init(string content, Sprite sprite) {
        itemSprite.sprite = sprite;
        text.text = content;
        group.Group(true, 0.15f);
    }
}
