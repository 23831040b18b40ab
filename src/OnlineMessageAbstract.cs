using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the inbox: the message's title, text and sender; each kind of message adds its own part.
/// </summary>
public abstract class OnlineMessageAbstract : MonoBehaviour
{
    public Text title;
    public Text description;
    public Text source;

    protected OnlineMessage message;

    public virtual void Initialize(OnlineMessage _message)
    {
        message = _message;
        title.text = RebornLocalization.Get(_message.titleKey);
        description.text = RebornLocalization.Get(_message.descriptionKey);
        source.text = _message.source;
    }
}
