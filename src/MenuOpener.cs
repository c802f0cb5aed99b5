/*
 * The CanvasGroup whose GameObject name equals the argument gets Group(true) and every other gets
 * Group(false), so a name with no match hides them all.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MenuOpener : MonoBehaviour
{
    public List<CanvasGroup> Menus;

    public void OpenMenu(string name) {
        Menus.ForEach(x => {
            if (x.gameObject.name == name) x.Group(true, 0.15f);
            else x.Group(false, 0.15f);
        });
    }
}
