/*
 * Keeps the armory's inventory slots in step with its level. The building's ArmoryTaskProperty
 * serves as the per-level slot table, and the saved standard inventory gives the current slot
 * count. On Start, any shortfall against the current level's total is added to game data, except
 * while visiting a city. The other methods report capacity for a given level or for the last
 * level.
 */
using Reborn.TaskManaging;
using UnityEngine;

public class Armory : Building {
    #region Properties

    #endregion

    #region Fields
    public int baseWeaponsAllowed;

    #endregion


    #region Unity Methods

    protected override void Start(){
        base.Start();

        int itemCapacity = GetItemCapacity();
        var taskProperties = (ArmoryTaskProperty)buildTaskProperty;
        int currentLevel = GetLevel();

        int totalCapacity = taskProperties.GetTotalSlotsForLevel(currentLevel);

        var isVisiting = VisitCityManager.instance.IsVisiting;
        // If a level grants 12 slots and the inventory holds 9, 3 slots are added. Nothing is
        // added while VisitCityManager reports a visit.
        if  (itemCapacity  < totalCapacity && isVisiting == false)
        {
            GameFSM.gameData.AddArmorySlots(totalCapacity - itemCapacity);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Both the getter and the setter go through the shared task property object, so a write here
    /// changes that object.
    /// </summary>
    public int[] maxItemsAllowed
    {
        get
        {
            return ((ArmoryTaskProperty)buildTaskProperty).maxItemsAllowed;
        }
        set
        {
            ((ArmoryTaskProperty)buildTaskProperty).maxItemsAllowed = value;
        }
    }


    public int GetItemCapacity(int _level){
        ArmoryTaskProperty armoryTP = buildTaskProperty as ArmoryTaskProperty;
        int capacity = armoryTP.GetTotalSlotsForLevel(_level);

        // Adds the maxItemsAllowed entries from index GetLevel()-1 up to _level-1 to the total for
        // _level. At current level 2 and _level 4, entries 1 to 3 are added. If _level is at or
        // below the current level, nothing is added.
        for (int i = GetLevel() - 1; i < _level; i ++)
        {
            capacity += maxItemsAllowed[i];
        }
        return capacity;
    }

    public int GetItemCapacity() {   
        // Counts the slots saved in game data, not what the level allows.
        return GameFSM.gameData.armory.standardInventory.Count;
    }

    public int GetMaxLevelCapacity()
    {
        ArmoryTaskProperty armoryTP = buildTaskProperty as ArmoryTaskProperty;
        int capacity = 0;
        // The last level number is taken as the length of maxItemsAllowed, so levels count from 1.
        int lastLevel = armoryTP.maxItemsAllowed.Length;
        capacity = armoryTP.GetTotalSlotsForLevel(lastLevel);
        return capacity;
    }

    public int GetLevelTotalCapacity(int _level)
    {
        ArmoryTaskProperty armoryTP = buildTaskProperty as ArmoryTaskProperty;
        int capacity = 0;
        capacity = armoryTP.GetTotalSlotsForLevel(_level) ;
        return capacity;
    }

    #endregion

    #region Private Methods

    #endregion

    #region jsons

    #endregion
}
