/// <summary>
/// The tutorials, as the city's interactions ask about them: whether one is running, which the
/// game's start keeps.
/// </summary>
public class Tutorial
{
	private static Tutorial instance;

	public static Tutorial Instance
	{
		get
		{
			if (instance == null)
				instance = new Tutorial();
			return instance;
		}
	}

	public bool IsSomeTutorialActive()
	{
		return GameFSM.Instance.IsTutorialActive();
	}
}
