/*
 * Main menu actions. PlayOnline and PlayOffline load the player's save, or a fresh SaveSlot, as
 * GameManager.CurrentSave. They put its current world in SaveSlot.CurrentWorld and load that
 * world's scene once the fader covers the screen. Online play first needs a non-empty player name
 * and a connection. OpenMenu shows the CanvasGroup whose object name matches and hides the others.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using WebSocketSharp;

public class MenuManager : MonoBehaviour
{
    public List<CanvasGroup> Menus;

    /// <summary>
    /// With no save under PLAYER_ID, a new default SaveSlot is used. It becomes the save being played.
    /// </summary>
    SaveSlot Load() {
        SaveSlot slot = new SaveSlot();
        if (SaveManager.HasKey(LoadingManager.PLAYER_ID))
            slot = SaveManager.Load<SaveSlot>(LoadingManager.PLAYER_ID);
        
        return GameManager.CurrentSave = slot;
    }

    public void PlayOnline() {
        // If name is null, creates a warning telling them so.
        if (LoadingManager.PLAYER_NAME.IsNullOrEmpty()) {
            CantDoThat.instance.CantDo("Set a name first.");
            return;
        }

        // PLAYING_ONLINE copies CONNECTED, so a failed online attempt leaves it false.
        LoadingManager.PLAYING_ONLINE = LoadingManager.CONNECTED;
        if (!LoadingManager.PLAYING_ONLINE) {
            Debug.LogError("You aren't connected to the internet...");
            return;
        }

        SaveSlot save = Load();
        var world = save.GetWorld(save.world);
        // CurrentWorld is set before the fade starts, so the new scene can read it as soon as it
        // loads.
        SaveSlot.CurrentWorld = world;
        
        Fader.Instance.FadeIn(() => {
            SceneManager.LoadScene(world.Scene);
        });
    }

    public void PlayOffline() {
        LoadingManager.PLAYING_ONLINE = false;
        SaveSlot save = Load();
        var world = save.GetWorld(save.world);
        SaveSlot.CurrentWorld = world;
        Fader.Instance.FadeIn(() => {
            SceneManager.LoadScene(world.Scene);
        });
    }

    public void OpenMenu(string name) {
        Menus.ForEach(x => {
            // Names are compared exactly; when none match, every menu is hidden.
            if (x.gameObject.name == name) x.Group(true, 0.15f);
            else x.Group(false, 0.15f);
        });
    }
}
