/// <summary>
/// A building where gladiators train; the clan's healing and training donations shorten it.
/// </summary>
public class TrainingBuilding : Building
{
}
