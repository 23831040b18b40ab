/*
 * A statue reward that unlocks a fighter class picked from the unlock table instead of a fixed
 * one: in AUTO mode the next group for the player's HQ level, otherwise a random group.
 * CanApplyReward requires the city state and an available group. ApplyReward then draws a fighter
 * for this statue and opens the presentation window.
 */
using UnityEngine;

public class AutoGroupUnlockStatueSO : StatueSO
{
    private const string ERROR_KEY = "STATUE_AUTO_FIGHTER_UNLOCK_ERROR";

    [SerializeField] UnlockMode m_unlockMode;

    public override string CanApplyReward(RewardCollection _reward, bool _force)
    {
        string error = null;
        // Outside the city, the flag asks callers to keep the reward pending. _force does not
        // bypass this check; it only skips the missing-group check below.
        if (GameFSM.Instance.fsm.GetCurrentState() != GameFSM.Instance.cityState)
        {
            storeAsPendingIfErrorExist = true;
            error = "NEED TO BE OPENED IN CITY";
        }
        else
        {
            int hqLevel = GameFSM.gameData.GetHqLevel();
            FighterTypeUnlockSO.UnlockGroupSerializableContent classAvaible = GetUnlockGroupContent(hqLevel);
            if (classAvaible == null && !_force)
            {
                error = RebornLocalization.Get(ERROR_KEY);
            }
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

        FighterTypeUnlockSO.UnlockGroupSerializableContent classAvailable = null;
        // Only AUTO searches by level. RANDOM and NONE both take the random branch, which passes
        // the server's day of the year (1 to 366).
        if (m_unlockMode == AutoGroupUnlockStatueSO.UnlockMode.AUTO)
        {
            classAvailable = table.SearchNextGroupToBeUnlockeByInApp(hqLevel);
        }
        else
        {
            int todayDay = TimeManager.Instance.GetServerTime().DayOfYear;
            classAvailable = table.RandomGroupToBeUnlockeByInApp(hqLevel, todayDay);
        }

        return classAvailable;
    }

    private enum UnlockMode
    {
        NONE,
        AUTO,
        RANDOM
    }
}
