/// <summary>
/// A downloaded file's content.
/// </summary>
public class FileData
{
    public string text;

    public FileData(string _text)
    {
        text = _text;
    }
}
