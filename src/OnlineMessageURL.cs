using UnityEngine;

/// <summary>
/// An inbox row with a link: its button opens the address that the message's body holds.
/// </summary>
public class OnlineMessageURL : OnlineMessageAbstract
{
    public RebornButton linkButton;

    private void Awake()
    {
        linkButton.OnClickEvent += _source => Application.OpenURL(message.body);
    }
}
