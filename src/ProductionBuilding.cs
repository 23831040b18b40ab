/// <summary>
/// A building that produces resources; the clan's production donations speed it up.
/// </summary>
public class ProductionBuilding : Building
{
}
