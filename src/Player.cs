/*
 * Sets up the spawned player: it becomes Instance, creates and enables its own InputMaster,
 * listens on OnSpawn and announces OnInitialized, then has the scene's EnvironmentManager
 * initialize. OnDisable announces BeforeDisable, unhooks, disposes the input and clears
 * Initialized.
 */
using System;
using Fusion;
using UnityEngine;

public class Player : NetworkBehaviour
{
    public static Player Instance;
    public static bool Initialized;
    public static Action<Player> OnInitialized;
    /// <summary>
    /// Moves the spawned player to the given position.
    /// </summary>
    public static Action<Vector2> OnSpawn;
    public static Action<Player> BeforeDisable;

    public PlayerMovement Movement { get; private set; }
    public InputMaster PlayerInput { get; private set; }

    public override void Spawned()
    {
        Instance = this;
        Movement = GetComponent<PlayerMovement>();
        PlayerInput = new InputMaster();
        PlayerInput.Enable();
        // Added on every spawn and removed in OnDisable, so a disabled player's Move is no longer
        // called.
        OnSpawn += Move;
        Initialized = true;
        OnInitialized?.Invoke(this);
        // Worlds without an EnvironmentManager have nothing to switch off.
        FindObjectOfType<EnvironmentManager>()?.Init();
    }

    void Move(Vector2 position) => transform.position = position;

    void OnDisable()
    {
        BeforeDisable?.Invoke(this);
        OnSpawn -= Move;
        PlayerInput.Dispose();
        Initialized = false;
    }
}
