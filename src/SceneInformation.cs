/*
 * Holds the current scene's world data in a static instance set during Awake.
 */
using UnityEngine;

public class SceneInformation : MonoBehaviour
{
    public static SceneInformation instance;
    public WorldObj world;
    private void Awake()
    {
        instance = this;
    }
}
