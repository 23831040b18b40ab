public enum OnlineMessageType
{
	TYPE_INFO
}
