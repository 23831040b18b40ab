/// <summary>
/// A statue of the city that gives the building it stands by (its data's target) a bonus, bigger
/// with each level.
/// </summary>
public class SculptorStatue : Building
{
	public BonusTypes bonusType;
	public float[] bonusValues;

	protected override void Start()
	{
		base.Start();
		Building target = CityManager.Instance.GetBuilding(BuildingData.targetId);
		if (target != null)
			target.RegisterBonus(this);
	}

	public float GetBonusValue()
	{
		return bonusValues[GetLevel() - 1];
	}
}
