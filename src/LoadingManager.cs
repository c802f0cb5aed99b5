using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    public static string PLAYER_NAME;
    public static string PLAYER_ID = "Player";
    public static bool PLAYING_ONLINE;
    public static bool CONNECTED => Application.internetReachability != NetworkReachability.NotReachable;

    /// <summary>
    /// Takes the name from the menu's name field.
    /// </summary>
    public void SetName(string name) => PLAYER_NAME = name;
}
