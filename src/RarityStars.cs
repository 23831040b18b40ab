using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of stars, one a rarity level (R1 the first): a single rarity shows its stars full, a range
/// shows the stars above the lowest rarity faded.
/// </summary>
public class RarityStars : MonoBehaviour
{
    public Image[] stars;
    public float fadedAlpha = 0.5f;

    public void SetRarities(Rarity _min, Rarity _max)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(i < (int)_max);
            Color color = stars[i].color;
            color.a = i < (int)_min ? 1f : fadedAlpha;
            stars[i].color = color;
        }
    }

    public void SetRarity(Rarity _rarity)
    {
        SetRarities(_rarity, _rarity);
    }

    /// <summary>
    /// Tints the stars and keeps each star's fading.
    /// </summary>
    public void SetColor(Color _color)
    {
        foreach (Image star in stars)
        {
            star.color = new Color(_color.r, _color.g, _color.b, star.color.a);
        }
    }
}
