/*
 * Tooltip for an item: UpdateItem copies the ItemObj's name and description into the two texts,
 * Show passes its flag to Group, and SetPos moves the panel.
 */
using TMPro;
using UnityEngine;

public class InfoPanelScript : MonoBehaviour
{
    CanvasGroup group;
    RectTransform rect;
    public TextMeshProUGUI title;
    public TextMeshProUGUI desc;

    void Start()
    {
        group = GetComponent<CanvasGroup>();
        rect = GetComponent<RectTransform>();
    }

    public void UpdateItem(ItemObj item) {
        title.text = item.name;
        desc.text = item.description;
    }

    public void Show(bool a) {
        group.Group(a, 0.15f);
    }

    public void SetPos(Vector2 pos) {
        rect.position = pos;
    }
}
