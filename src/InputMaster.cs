/*
 * Every InputMaster builds its own eight InputAction objects, so InputManager's shared instance
 * and each Player's PlayerInput are separate, and enabling or disposing one leaves the others
 * alone. Enable, Disable and Dispose reach all eight through Actions.
 */
using System;
using UnityEngine.InputSystem;

/// <summary>
/// The project's input actions, in the shape Unity generates from the .inputactions asset: the UI map and
/// the Attacks map, each action with its binding.
/// </summary>
public class InputMaster : IDisposable
{
    public UIActions UI { get; } = new UIActions();
    public AttacksActions Attacks { get; } = new AttacksActions();

    /// <summary>
    /// Builds a new array on every call, but of the same action objects, so all three methods reach
    /// the same eight.
    /// </summary>
    InputAction[] Actions => new[] { UI.OpenChat, UI.DialogueContinue, UI.ToggleDebug, UI.PauseEditor, UI.Inventory, UI.Map, UI.Interact, Attacks.Attack };

    public void Enable()
    {
        foreach (InputAction a in Actions) a.Enable();
    }

    public void Disable()
    {
        foreach (InputAction a in Actions) a.Disable();
    }

    public void Dispose()
    {
        foreach (InputAction a in Actions) a.Dispose();
    }

    public class UIActions
    {
        /// <summary>
        /// Each action has one binding; Program's press command uses the same paths, so "press e"
        /// becomes &lt;Keyboard&gt;/e and starts Interact.
        /// </summary>
        public readonly InputAction OpenChat = new InputAction("OpenChat", binding: "<Keyboard>/enter");
        public readonly InputAction DialogueContinue = new InputAction("DialogueContinue", binding: "<Keyboard>/space");
        public readonly InputAction ToggleDebug = new InputAction("ToggleDebug", binding: "<Keyboard>/f3");
        public readonly InputAction PauseEditor = new InputAction("PauseEditor", binding: "<Keyboard>/p");
        public readonly InputAction Inventory = new InputAction("Inventory", binding: "<Keyboard>/tab");
        public readonly InputAction Map = new InputAction("Map", binding: "<Keyboard>/m");
        public readonly InputAction Interact = new InputAction("Interact", binding: "<Keyboard>/e");
    }

    public class AttacksActions
    {
        public readonly InputAction Attack = new InputAction("Attack", binding: "<Mouse>/leftButton");
    }
}
