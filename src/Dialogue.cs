/// <summary>
/// Serializable holder for a conversation's lines as a string array.
/// </summary>
[System.Serializable]
public class Dialogue
{
    public string[] Text;
}
