/*
 * Shows one unlock group's fighter and class sprites and greys them out until the headquarters
 * reaches the level that the unlock table requires. Initialize decides once between locked and
 * unlocked. ChangeAlpha fades the same imagesToModify set with DOTween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ClassIconStatue : MonoBehaviour
{
    public Material disabledMaterial;
    public Image fighterImage;
    public Image fighterTypeImage;
    public Text hqLevel;
    public Color colorWhenDisable = Color.black;

    public Image[] imagesToModify;

    public FighterTypeUnlockSO.UnlockGroupSerializableContent UnlockGroup { get; private set; }

    public void ChangeAlpha(float _alpha = 0.5f, float _animationTime = 0.3f)
    {
        foreach(Image imageToFade in imagesToModify)
        {
            imageToFade.DOFade(_alpha, _animationTime);
        }
    }

    public void Initialize(FighterTypeUnlockSO _fighterUnlockTable, FighterTypeUnlockSO.UnlockGroupSerializableContent _unlockGroupContent)
    {
        UnlockGroup = _unlockGroupContent;
        fighterImage.sprite = _unlockGroupContent.sprite;
        fighterTypeImage.sprite = FighterManager.Instance.GetClassSprite(_unlockGroupContent.fighterType);

        int currentHQLevel = GameFSM.gameData.GetHqLevel();
        int requieredHQLevel = _fighterUnlockTable.RequiredHqLevel(_unlockGroupContent.unlockGroup);

        // Equal levels count as unlocked: a required level of 3 with a current level of 3 shows
        // full color and hides the level label.
        bool unlocked = requieredHQLevel <= currentHQLevel;

        if (unlocked)
        {
            ToggleGraphics(true);
            hqLevel.gameObject.SetActive(false);
        }
        else
        {
            this.ToggleGraphics(false);
            hqLevel.text = RebornLocalization.Get("HQ_LEVEL_REQUIRED_SMALL", requieredHQLevel.ToString());
        }
    }

    private void ToggleGraphics(bool _toggle)
    {
        for(int i = 0; i < imagesToModify.Length; i++)
        {
            // Unlocked resets the material to the Image default and uses white, so the sprites
            // keep their own colors; locked swaps in disabledMaterial tinted with
            // colorWhenDisable.
            imagesToModify[i].material = _toggle ? null : disabledMaterial;
            imagesToModify[i].color = _toggle ? Color.white : colorWhenDisable;
        }
    }
}
