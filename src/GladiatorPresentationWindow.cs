using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the gladiator that a statue gave: its name, class and rarity. A gladiator new to the city
/// joins it (the statue it came from is used up when it was one of the player's), and the player may
/// name it.
/// </summary>
public class GladiatorPresentationWindow : FENLAREXWindow
{
    private const string NAME_TITLE_KEY = "NAME_FIGHTER_TITLE";

    public Text gladiatorName;
    public Image classIcon;
    public RarityStars rarityStars;
    public Image statueImage;

    private FighterData data;
    private WriteTextWindow nameWindow;

    public void Open(FighterData _data, bool _alreadyInCity, StatueSO _statue, bool _consumeStatue, bool _showStatue, bool _askName)
    {
        base.Open();
        data = _data;
        if (_consumeStatue)
        {
            GameFSM.gameData.RemoveStatue(_statue);
        }
        if (!_alreadyInCity)
        {
            GameFSM.gameData.fighters.Add(_data);
            CityManager.Instance.AddFighter(_data);
        }
        gladiatorName.text = _data.name;
        classIcon.sprite = FighterManager.Instance.GetClassSprite(_data.type);
        rarityStars.SetRarity(_data.rarity);
        statueImage.gameObject.SetActive(_showStatue);
        statueImage.sprite = _statue.GetSprite();
        SaveGameManager.Instance.SaveGame();

        if (_askName)
        {
            nameWindow = CityHud.Instance.OpenWriteTextWindow(_data.name, NAME_TITLE_KEY, FighterManager.FIGHTER_NAME_MAX_LENGH);
            nameWindow.OnWriteNameEnd += HandleOnWriteNameEnd;
        }
    }

    private void HandleOnWriteNameEnd(string _name)
    {
        nameWindow.OnWriteNameEnd -= HandleOnWriteNameEnd;
        data.SetFighterName(_name);
        gladiatorName.text = _name;
        SaveGameManager.Instance.SaveGame();
    }
}
