/*
 * Publishes this object's Tilemap through a static Instance; the most recently awoken copy
 * overwrites it.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class BaseTilemap : MonoBehaviour
{
    public static BaseTilemap Instance;
    Tilemap map;

    private void Awake()
    {
        Instance = this;
        map = GetComponent<Tilemap>();
    }

    public Tilemap GetMap()
    {
        return map;
    }
}
