using UnityEngine;

[System.Serializable]
public class SaveSlot
{
    const string PATH_TO_WORLDS = "Worlds/";
    public static WorldObj CurrentWorld;

    /// <summary>
    /// A new save starts in the hub.
    /// </summary>
    public string world = "Hub";
    public string lastVB;
    public bool IsDead;
    public Vector2 lastPos;

    public WorldObj GetWorld(string name) => Resources.Load<WorldObj>(PATH_TO_WORLDS + name);
    public WorldObj GetVB(string name) => GetWorld(name);
}
