/// <summary>
/// The kinds of online message: information only, a link, or a gift.
/// </summary>
public enum OnlineMessageType
{
	TYPE_INFO,
	TYPE_URL,
	TYPE_GIFT
}
