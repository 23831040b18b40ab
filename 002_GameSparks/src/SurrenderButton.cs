/// <summary>
/// The combat HUD's surrender button.
/// </summary>
public class SurrenderButton : RebornButton
{
	protected override void Awake()
	{
		base.Awake();
		OnClickEvent += _source => OnClickFromBackButton();
	}

	public void OnClickFromBackButton()
	{
		CombatManager.Instance.Surrender();
	}
}
