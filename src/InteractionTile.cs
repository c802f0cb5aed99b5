/*
 * A ScriptableObject holding a list of tiles; Scenes registers one as Door.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class InteractionTile : ScriptableObject
{
    public List<Tile> tiles;
}
