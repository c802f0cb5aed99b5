/*
 * Chat panel that toggles on the OpenChat input and instantiates a chat line under chatRect for
 * each string raised through the static OnChat action. Submit does not add a line itself; it
 * passes "name: text" to GameManager.Instance.RPC_Chat. Three seconds after a line arrives, it is
 * faded through Group only if the panel is closed. SetChat then restores its alpha and
 * parent-group behaviour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using WebSocketSharp;

public class Chat : UIElement
{
    public static Action<string> OnChat;
    
    public GameObject chat;
    public RectTransform chatRect;
    public TMP_InputField inputField;

    InputMaster input;

    void Start()
    {
        input = new InputMaster();
        input.Enable();
        input.UI.OpenChat.started += (ctx) => { Toggle(); };
        // OnChat is static and outlives this component, so OnDisable must remove this handler to
        // avoid calls on a destroyed panel.
        OnChat += OnChatRecieve;
        inputField.onSubmit.AddListener(Submit);
    }

    public override void Open()
    {
        UIElement.CloseAllUIElements();
        base.Open();
        chatRect.offsetMin = new Vector2(5, 35);
        
        this.DOAfterOneFrame(() => {
            inputField.Select();
        });
    }

    public override void Close()
    {
        chatRect.offsetMin = new Vector2(5, 5);
        base.Close();

        this.DOAfterOneFrame(() => { EventSystem.current.SetSelectedGameObject(null); });
    }

    private void OnDisable() {
        input.Dispose();
        OnChat -= OnChatRecieve;
    }

    void OnChatRecieve(string text) {
        GameObject a = Instantiate(chat, chatRect);
        a.GetComponent<TextMeshProUGUI>().text = text;
        CanvasGroup group = a.GetComponent<CanvasGroup>();

        this.DOAfter(() => {
            if (!IsOpen) group.Group(false, 0.15f, () => SetChat(group));
            else SetChat(group);
        }, 3f);
    }

    void SetChat(CanvasGroup group) {
        // With ignoreParentGroups false and alpha back at 1, the line follows the panel's
        // CanvasGroup, so faded lines reappear whenever the chat is opened.
        group.ignoreParentGroups = false;
        group.alpha = 1;
    }

    public void Submit(string str) {
        // Null or empty input sends nothing and leaves the field as it is.
        if (str.IsNullOrEmpty()) return;
        GameManager.Instance.RPC_Chat(LoadingManager.PLAYER_NAME + ": " + str);
        inputField.text = "";
    }
}
