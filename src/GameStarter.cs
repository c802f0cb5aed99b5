using Fusion;
using UnityEngine;

public class GameStarter : MonoBehaviour
{
    public static GameStarter Instance;
    public NetworkRunner runner;
    public NetworkObject playerPrefab;

    void Awake()
    {
        Instance = this;
        // Started before the scene's Starts, so its NetworkObjects are valid in them.
        runner = gameObject.AddComponent<NetworkRunner>();
        runner.StartGame(new StartGameArgs { GameMode = LoadingManager.PLAYING_ONLINE ? GameMode.Shared : GameMode.Single });
    }

    void Start()
    {
        // Spawns once every Start has run, so the scene's scripts hear Player.OnInitialized.
        this.DOAfterOneFrame(() => runner.Spawn(playerPrefab));
    }
}
