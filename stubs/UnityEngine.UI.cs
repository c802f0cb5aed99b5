// Stand-in for Unity's UI, tilemap, event-system and UnityEvent types (UnityEngine.UI, UnityEngine.Tilemaps,
// UnityEngine.EventSystems, UnityEngine.Events), not Unity's code: the values they hold, nothing drawn.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float v;
        public float maxValue = 1;
        /// <summary>
        /// Clamps to 0 through maxValue; Unity's slider clamps to minValue through maxValue and
        /// fires onValueChanged.
        /// </summary>
        public float value { get => v; set => v = Math.Clamp(value, 0, maxValue); }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tile : ScriptableObject { }
    public class Tilemap : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void Awake() => current = this;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        Action<T> listeners;
        public void AddListener(Action<T> call) => listeners += call;
        public void Invoke(T arg) => listeners?.Invoke(arg);
    }
}
