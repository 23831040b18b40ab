using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of a skill list: the skill's icon, name and level, and the button that picks it.
/// </summary>
public class SkillInfo : MonoBehaviour
{
	public RebornButton selectButton;
	public Image icon;
	public CustomLocalization skillName;
	public Text levelText;

	public void Initialize(SkillScriptableObject _skill, int _level)
	{
		icon.sprite = _skill.spriteIcon;
		skillName.SetKey(_skill.ID());
		levelText.text = _level.ToString();
	}
}
