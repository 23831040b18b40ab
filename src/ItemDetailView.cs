/*
 * Shows the details of one equipment item. Setup must be called first with the owning
 * FighterWindow, which Open uses to render 3D models and Close uses to remove them. Open fills the
 * name, class icon, level, description, special mark and rarity, then clones a template row for
 * each stat that has a value. Close destroys those rows, so the next Open starts with an empty
 * stat list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ItemDetailView : MonoBehaviour
{
    public RenderTextureImage itemImg;
    public Text itemNameTxt;
    public StatDetail defaultStatDetail;
    public GameObject descriptionGrp;
    public Text descriptionTxt;
    public Text levelTxt;
    public Image fighterClassImg;
    public Image specialItemImg;
    public ScrollFitter scrollFitter;
    public RarityStars rarityStars;
    private FighterWindow parent;

    /// <summary>
    /// Stat rows cloned by Open; Close destroys them and empties the list.
    /// </summary>
    List<StatDetail> statDetailsList = new List<StatDetail>();


    public void Setup(FighterWindow _parent)
    {
        parent = _parent;
    }

    /// <summary>
    /// Opens info detail window
    /// </summary>
    /// <param name="_item"></param>
    public void Open(EquipableItemData _item)
    {
        gameObject.SetActive(true);

        // Most display data comes from the prefab at the item's object path, while the level and
        // the special flag come from the item itself.
        EquipableItemPrefab item = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_item.objPath);

        itemNameTxt.text = RebornLocalization.Get(item.equipmentInfo.itemKey);
        fighterClassImg.sprite = FighterManager.Instance.GetClassSprite(item.equipmentInfo.canBeUsedBy);
        levelTxt.text = "LVL " + _item.GetLevel(true).ToString();
        descriptionTxt.text = RebornLocalization.Get(item.equipmentInfo.itemDescriptionKey);
        // The description group is hidden when the localized text is null or empty.
        descriptionGrp.SetActive(!string.IsNullOrEmpty(descriptionTxt.text));
        specialItemImg.gameObject.SetActive(_item.IsSpecial());
        rarityStars.SetRarity(item.equipmentInfo.rarity);
        // The template is enabled only while cloning so each row starts active; it is hidden again
        // after the loop.
        defaultStatDetail.gameObject.SetActive(true);

        foreach (FighterStatModifierSO.SerializableFighterStatModifier stat in item.equipmentInfo.stats)
        {
            if (!stat.HasValue())
            {
                continue;
            }

            // The value uses GetLevel(false) while the label uses GetLevel(true); the int cast
            // truncates toward zero, so 12.9 shows as 12.
            int amount = (int)stat.GetValue(_item.GetLevel(false));
            Sprite sprite = stat.statModifier.fighterStat.sprite;
            StatType statType = stat.GetStatType();

            StatDetail statDetail = GameObject.Instantiate(defaultStatDetail);
            statDetail.name = statType.ToString();
            statDetail.transform.SetParent(defaultStatDetail.transform.parent, false);
            statDetail.Initialize(sprite, statType, amount);
            statDetailsList.Add(statDetail);
        }

        defaultStatDetail.gameObject.SetActive(false);
        //Resets scroll view
        scrollFitter.UpdateBounds();
        // Clears the previous image before the new one is set.
        itemImg.Remove();
        
        // 2D items load a texture from Resources. Other items ask the parent to instantiate and
        // render the model, and the callback links the model's orbital control to this image's
        // drag button and shows the rendered texture.
        if (item.equipmentInfo.is2D)
        {
            itemImg.SetTexture(Resources.Load(item.equipmentInfo.model.path) as Texture);
            itemImg.transform.localScale = Vector3.one;
        }
        else
        {
            itemImg.transform.localScale = Vector3.one;


            parent.InstantiateAndRenderItem(_item, (GameObject go, Texture tex) =>
            {
                go.GetComponent<OrbitalObject>().Btn = itemImg.GetComponent<DragButton>();
                itemImg.SetTexture(tex);
            });
        }
    }

    /// <summary>
    /// Closes the view 
    /// </summary>
    public void Close()
    {
        foreach (StatDetail statDetail in statDetailsList)
        {
            GameObject.Destroy(statDetail.gameObject);
        }

        statDetailsList = new List<StatDetail>();
        parent.RemoveItem();
        gameObject.SetActive(false);
    }
}
