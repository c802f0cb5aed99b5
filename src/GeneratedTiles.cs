/// <summary>
/// Serializable class holding a single float field named place.
/// </summary>
[System.Serializable]
public class GeneratedTiles
{
    public float place;
}
