/*
 * Types a Convo's dialogue lines out letter by letter into the content text. Speak sets the static
 * speaking flag and the NPC name. Once the Group call's callback runs, a coroutine appends one
 * character every 0.05 s. It then waits for the DialogueContinue input before clearing the text
 * for the next line. After the last line, the group is hidden and speaking is cleared in that
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance;
    public static bool speaking = false;

    public TextMeshProUGUI content;
    public TextMeshProUGUI npcname;
    CanvasGroup group;
    InputMaster input;

    bool pressing;
    const float WaitPerLetter = 0.05f;

    void Awake() => instance = this;
    void Start()
    {
        group = GetComponent<CanvasGroup>();


        input = new InputMaster();
        input.Enable();
        input.UI.DialogueContinue.started += (c) => {
            pressing = true;
            // pressing stays true for a single frame, so one press advances at most one line, and
            // a press made while letters are still typing is gone before WaitUntil starts
            // checking.
            this.DOAfterOneFrame(() => pressing = false);
        };
    }

    private void OnDisable() {
        input.Disable();
        input.Dispose();
    }

    string text {
        get => content.text;
        set => content.text = value;
    }

    public void Speak(Convo conv) {
        speaking = true;
        Dialogue dialogue = conv.Dialogue;
        string[] s = dialogue.Text;
        npcname.text = conv.npcName;
        text = "";

        group.Group(true, 0.15f, () => {
            StartCoroutine(TypeOut());

            // Step into the text
            IEnumerator TypeOut() {
                // Step into the "sentences"
                for (int i = 0; i < s.Length; i++)
                {
                    // Get the sentence
                    string dref = s[i];

                    // Step into that sentence
                    for (int j = 0; j < dref.Length; j++)
                    {
                        text += dref[j];
                        // Example: a 20-letter sentence takes at least 20 × 0.05 = 1 s to appear
                        // in full.
                        yield return new WaitForSeconds(WaitPerLetter);
                    }

                    // Wait for the user to press the input for continue
                    yield return new WaitUntil(() => pressing);
                    
                    // Go onto the next sentence
                    text = "";
                    continue;    
                }
                
                // Get out of the dialogue
                group.Group(false, 0.15f, () => {
                    speaking = false;
                });
            }
        });
    }
}
