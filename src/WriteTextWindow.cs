using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player for a text (a gladiator's name): it opens with a title and the current text, and
/// its confirm button hands on the text written, when it is not blank.
/// </summary>
public class WriteTextWindow : FENLAREXWindow
{
    public Text title;
    public InputField inputField;
    public RebornButton confirmButton;

    public delegate void WriteNameEndHandler(string _text);
    public event WriteNameEndHandler OnWriteNameEnd;

    private void Start()
    {
        confirmButton.OnClickEvent += HandleOnConfirm;
    }

    public void Open(string _text, string _titleKey, int _maxLength)
    {
        base.Open();
        title.text = RebornLocalization.Get(_titleKey);
        inputField.characterLimit = _maxLength;
        inputField.text = _text;
    }

    private void HandleOnConfirm(GameObject _source)
    {
        string text = inputField.text.Trim();
        if (text.Length > 0)
        {
            Close(true);
            if (OnWriteNameEnd != null)
            {
                OnWriteNameEnd(text);
            }
        }
    }
}
