using UnityEngine;

public class WorldObj : ScriptableObject
{
    /// <summary>
    /// Scenes sets this to the world's own name, for example Hub.
    /// </summary>
    public string Scene;
    public bool SavePosition;
}
