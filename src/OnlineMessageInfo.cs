/// <summary>
/// An inbox row that only informs: title, text and sender.
/// </summary>
public class OnlineMessageInfo : OnlineMessageAbstract
{
}
