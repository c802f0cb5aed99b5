// Stand-in for Unity's Input System (UnityEngine.InputSystem), not its code: actions bound to one key or
// button path, and InputSystem.Press/Release, which play the keyboard and mouse by that path. The pointer's
// position is measured from the screen's centre, where the camera keeps the player.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction : IDisposable
    {
        static readonly List<InputAction> all = new List<InputAction>();
        readonly string binding;
        bool enabled;
        public readonly string name;
        public event Action<CallbackContext> started, canceled;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            this.binding = binding;
            all.Add(this);
        }

        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public void Dispose() => all.Remove(this);

        internal static void Raise(string path, bool pressed)
        {
            foreach (var a in all.Where(a => a.enabled && a.binding == path).ToList())
                Engine.Try(() => (pressed ? a.started : a.canceled)?.Invoke(new CallbackContext { action = a }));
        }

        public struct CallbackContext
        {
            public InputAction action;
        }
    }

    public static class InputSystem
    {
        /// <summary>
        /// Presses the key or button at a binding path such as "&lt;Keyboard&gt;/e".
        /// </summary>
        public static void Press(string path) => InputAction.Raise(path, true);
        public static void Release(string path) => InputAction.Raise(path, false);
    }

    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static readonly Mouse current = new Mouse();
        public readonly Vector2Control position = new Vector2Control();
    }
}
