/*
 * A statue reward tied to one fixed fighter class set in the inspector, NONE by default. Applying
 * it only requires the city state. ApplyReward draws a fighter for this statue and opens the
 * presentation window. GetUnlockGroupContent ignores the HQ level and looks up the configured
 * group in the unlock table.
 */
using UnityEngine;

public class GroupUnlockStatueSO : StatueSO
{

    [SerializeField]
    private FighterTypeUnlockSO.UnlockGroup m_unlockGroup = FighterTypeUnlockSO.UnlockGroup.NONE;

    
    public override string CanApplyReward(RewardCollection _reward, bool _force)
    {
        string error = null;
        if (GameFSM.Instance.fsm.GetCurrentState() != GameFSM.Instance.cityState)
        {
            storeAsPendingIfErrorExist = true;
            error = "NEED TO BE OPENED IN CITY";
        }

        return error;
    }

    public override void ApplyReward(RewardCollection _reward, string _context, bool _isSavings = false)
    {
        if (GameFSM.Instance.fsm.GetCurrentState() == GameFSM.Instance.cityState)
        {
            int hqLevel = GameFSM.gameData.GetHqLevel();
            var fighter = FighterManager.Instance.GetRandomStatueFighter(this, hqLevel, null);
            CityHud.Instance.OpenGladiatorPresentationWindow(fighter, false, this, false, false, false);
        }
    }

    public override FighterTypeUnlockSO.UnlockGroupSerializableContent GetUnlockGroupContent(int hqLevel)
    {
        var table = FighterManager.Instance.fighterTypeUnlockTable;
        return table.SearchUnlockGroup(m_unlockGroup);
    }

    public FighterTypeUnlockSO.UnlockGroup GetUnlockGroup() { return m_unlockGroup;}
}
