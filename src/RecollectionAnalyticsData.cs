/// <summary>
/// A resource total gathered for one analytics event.
/// </summary>
public class RecollectionAnalyticsData
{
	public ResourceTypes Type;
	public int Quantity;
}
