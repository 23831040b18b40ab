/*
 * Fills one statue card in the inventory grid from a StatueSO. It sets the localized name and
 * description, the owned count, the rarity stars and the background sprite, and for an equipped
 * statue it also shows the guarantee panel and uses special frame colours. Clicking the card opens
 * the city HUD's redeem window for the stored statue.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatueInfoGroup : MonoBehaviour
{
    private StatueSO statueType;

    public Text         statueName;
    public Text         statueDescription;
    public Text         statuesOwned;
    public RebornButton button;
    public RarityStars  rarityStars;

    public Image                          background;
    public Color                          bgColourSpecialUp;
    public Color                          bgColourSpecialDown;
    public UnityEngine.UI.GradientV2      frameGradient;
    public GameObject                     guaranteeItemsContent;

    public void Initialize(StatueSO _statue)
    {
        this.statueType     = _statue;
        this.statueName.text = RebornLocalization.Get(_statue.key);
        this.statueDescription.text = RebornLocalization.Get(_statue.descriptionKey);
        uint quantity = GameFSM.gameData.GetOwnedStatues(_statue);
        this.statuesOwned.text = quantity.ToString();

        // A zero count hides the count's parent object; nothing here turns it back on for a
        // nonzero count.
        if (quantity == 0)
        {
            this.statuesOwned.transform.parent.gameObject.SetActive(false);
        }

        // Each Initialize call adds one more handler to the button's click event.
        this.button.OnClickEvent += this.HandleOnClickEvent;

        // A range such as R2 to R4 shows both bounds, while equal bounds show a single rarity.
        if (_statue.minRarity != _statue.maxRarity)
        {
            this.rarityStars.SetRarities(_statue.minRarity, _statue.maxRarity);
        }
        else
        {
            this.rarityStars.SetRarity(_statue.minRarity);
        }

        this.guaranteeItemsContent.gameObject.SetActive(_statue.equipedStatue);
        
        // Only equipped statues recolour the frame gradient; other statues keep the prefab's
        // colours.
        if(_statue.equipedStatue)
        {
            this.frameGradient.vertex1 = this.bgColourSpecialUp;
            this.frameGradient.vertex2 = this.bgColourSpecialDown;
        }
        
        this.background.sprite = _statue.GetSprite();
    }

    public void Close()
    {

    }

    public StatueSO GetStatue()
    {
        return this.statueType;
    }

    private void HandleOnClickEvent(GameObject _source)
    {
        CityHud.Instance.statueRedeemWindow.Open(this.statueType);
    }
}
