/*
 * Lists the player's online messages as rows cloned from one of three templates, chosen by message
 * type. Open without arguments first processes any new messages, then builds one row per logged
 * message or shows the empty notice. Open with a message shows only that message and clears its
 * automatic-show flag. Rows are tracked in garbage and destroyed on Close, which also runs without
 * animation when the application pauses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class OnlineMessagesListWindow : FENLAREXWindow
{
    //------------------------------------------------------------
    // Properties
    public OnlineMessageInfo onlineMessageInfoTemplate;
    public OnlineMessageGift onlineMessageGiftTemplate;
    public OnlineMessageURL onlineMessageURLTemplate;
    public ScrollRect scroll;
    public GameObject noResultsError;
    /// <summary>
    /// Every row created by either Open overload; Close destroys them and clears the list.
    /// </summary>
    private List<OnlineMessageAbstract> garbage = new List<OnlineMessageAbstract>();

    //------------------------------------------------------------
    // Methods
    public override void Open()
    {
		base.Open();
        List<OnlineMessage> results = new List<OnlineMessage>();
        OnlineMessagesController onlineController = OnlineMessagesController.Instance;

        // New messages are processed before the log is read below.
        if (onlineController.ThereAreNewOnlineMessages())
        {
            onlineController.ProcessAndRetrieveNewOnlineMessages();
        }

        results = GameFSM.gameData.GetOnlineMessagesLog();
        if (results.Count > 0)
        {
            InstanceOnlineMessageRows(results);
            noResultsError.gameObject.SetActive(false);
        }
        else
        {
            noResultsError.gameObject.SetActive(true);
        }

        // A normalized y of 1 or more shows the top of the content.
        scroll.normalizedPosition = new Vector2(1, 1.0001f);
    }

    private void InstanceOnlineMessageRows(List<OnlineMessage> _results)
    {
        int offset = 0;
        // The info template is active while cloning and hidden afterwards; each row is also
        // activated explicitly.
        onlineMessageInfoTemplate.gameObject.SetActive(true);

        for (int i = 0; i < _results.Count; i++)
        {
            // offset is zero, so rows take sibling indices in log order; for example, the third
            // message gets index 2.
            int index = offset + i;
            var instance = CreateInstance(_results[i]);
            instance.Initialize(_results[i]);
            instance.transform.SetParent(onlineMessageInfoTemplate.transform.parent, false);
            instance.transform.SetSiblingIndex(index);
            instance.gameObject.SetActive(true);
            garbage.Add(instance);
        }
        onlineMessageInfoTemplate.gameObject.SetActive(false);        
    }

    public void Open(OnlineMessage _message)
    {
        base.Open();
        onlineMessageInfoTemplate.gameObject.SetActive(true);
        var instance = CreateInstance(_message);
        instance.Initialize(_message);
        instance.transform.SetParent(onlineMessageInfoTemplate.transform.parent, false);
        instance.transform.SetSiblingIndex(0);
        // The flag is cleared before the game is saved at the end.
        _message.hasToShowAutomatically = false;
        garbage.Add(instance);
        onlineMessageInfoTemplate.gameObject.SetActive(false);
        noResultsError.gameObject.SetActive(false);
        SaveGameManager.Instance.SaveGame();
    }

    public override void Close(bool _withAnimation = true)
    {
        base.Close(_withAnimation);

        for (int i = 0; i < garbage.Count; i++)
        {
            Destroy(garbage[i].gameObject);
        }
        garbage.Clear();
    }

    /// <summary>
    /// Pausing the application closes the window at once and destroys its rows.
    /// </summary>
    void OnApplicationPause(bool _paused)
    {
        if (_paused)
        {
            Close(false);
        }
    }

    private void SortResults(List<OnlineMessageInfo> _results)
    {
        // Don't do nothing
    }

    /// <summary>
    /// Returns null for any message type other than info, URL or gift.
    /// </summary>
    public OnlineMessageAbstract CreateInstance(OnlineMessage _onlineMessage)
    {
        OnlineMessageAbstract result = null;
        switch (_onlineMessage.messageType)
        {
            case OnlineMessageType.TYPE_INFO:
                result = Instantiate(onlineMessageInfoTemplate);
                break;
            case OnlineMessageType.TYPE_URL:
                result = Instantiate(onlineMessageURLTemplate);
                break;
            case OnlineMessageType.TYPE_GIFT:
                result = Instantiate(onlineMessageGiftTemplate);
                break;
            default:
                break;
        }
        return result;
    }
}
