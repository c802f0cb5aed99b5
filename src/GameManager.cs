using Fusion;
using UnityEngine;

public class GameManager : NetworkBehaviour
{
    public static GameManager Instance;
    /// <summary>
    /// The save being played, set by the menu when a world starts.
    /// </summary>
    public static SaveSlot CurrentSave;

    void Awake() => Instance = this;

    /// <summary>
    /// Records where the player stands and in which world, then writes the save under PLAYER_ID.
    /// </summary>
    public void Save()
    {
        CurrentSave.lastPos = Player.Instance.transform.position;
        CurrentSave.world = SaveSlot.CurrentWorld.name;
        SaveManager.Save(LoadingManager.PLAYER_ID, CurrentSave);
    }

    [Rpc]
    public void RPC_Chat(string message)
    {
        Chat.OnChat?.Invoke(message);
    }
}
