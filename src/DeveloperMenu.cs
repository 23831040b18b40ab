/// <summary>
/// The developers' menu; while it is enabled, purchases are validated against the development
/// server.
/// </summary>
public class DeveloperMenu
{
	public static bool DeveloperMenuEnabled { get; set; }
}
