/// <summary>
/// The infirmary's healing requirements by meta level, for gladiators and for heroes.
/// </summary>
public class HealingTaskProperty : FENLAREXTaskProperty
{
	public HealingRequirement[] requirements;
	public HealingRequirement[] heroRequirements;
}
