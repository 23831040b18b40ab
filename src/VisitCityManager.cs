/// <summary>
/// Tells whether the city shown is another player's, visited, rather than the player's own.
/// </summary>
public class VisitCityManager
{
	public static readonly VisitCityManager instance = new VisitCityManager();

	public bool IsVisiting
	{
		get { return CityManager.Instance != null && CityManager.Instance.CityData != GameFSM.gameData; }
	}
}
