/// <summary>
/// The combat HUD's surrender button: it asks before the player gives the fight up.
/// </summary>
public class SurrenderButton : RebornButton
{
	public const string SURRENDER_TITLE_KEY = "SURRENDER_TITLE";
	public const string SURRENDER_CONTENT_KEY = "SURRENDER_CONTENT";

	public YesNoWindow confirmWindow;

	protected override void Awake()
	{
		base.Awake();
		OnClickEvent += _source => OnClickFromBackButton();
	}

	public void OnClickFromBackButton()
	{
		confirmWindow.Open(_yes =>
		{
			if (_yes)
			{
				CombatManager.Instance.Surrender();
			}
		}, SURRENDER_TITLE_KEY, SURRENDER_CONTENT_KEY, false);
	}
}
