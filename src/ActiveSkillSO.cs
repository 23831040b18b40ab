/// <summary>
/// A skill that the fighter uses in its turn (the others are passive).
/// </summary>
public class ActiveSkillSO : SkillScriptableObject
{
}
