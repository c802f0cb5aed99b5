/// <summary>
/// Serializable pair of a name string and one Dialogue.
/// </summary>
[System.Serializable]
public class Convo
{
    public string npcName;
    public Dialogue Dialogue;
}
