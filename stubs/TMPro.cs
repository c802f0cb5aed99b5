// Stand-in for TextMeshPro (TMPro), not its code: a text's string and an input field's text, submit event
// and selection; nothing is drawn.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public UnityEvent<string> onSubmit = new UnityEvent<string>();

        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }
}
