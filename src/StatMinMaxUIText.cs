using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat of the statue window: the range a statue can give ("min - max"), then the value the
/// opened gladiator got, with particles while it is revealed.
/// </summary>
public class StatMinMaxUIText : MonoBehaviour
{
    public Text statText;
    public GameObject particles;

    public void SetStat(string _min, string _max)
    {
        statText.text = _min + " - " + _max;
        statText.color = Color.white;
    }

    public void SetStat(string _value, Color _color)
    {
        statText.text = _value;
        statText.color = _color;
    }

    public void ActivateParticles()
    {
        particles.SetActive(true);
    }

    public void DeactivateParticles()
    {
        particles.SetActive(false);
    }
}
