/*
 * Upgrades a main weapon by using up secondary items: forgeWeaponsScriptable sums their
 * experience, GetNewLevelFromExp turns it into a new forge level plus leftover experience, and
 * ForgeWeapon applies both, charges the cost and saves. GetCostToForgeWeapon prices gold and forge
 * stones for each secondary item, turns gold above the most a city can store into extra forge
 * stones, and hands off to GetFinalCost, which adds transmutation stones for each level gained.
 * The per-level arrays are indexed by the building's level minus one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Forge : Building
{
	/// <summary>
	/// Indexed by building level minus one; CanForge and HasWeaponsToForgeAsMain compare this value
	/// with an item's lootMetalevel.
	/// </summary>
	[SerializeField] public int[] maxWeaponForgeMetalevel;
	[SerializeField] public bool[] legendaryForgeAvailable;

	public ForgeWeaponSO forgeWeaponsScriptable;

	public bool isTutorial;
	
	public delegate void ForgeDelegate(EquipableItemData _item, List<EquipableItemData> _secondaryItems);
	/// <summary>
	/// Static, so handlers hear forges from every Forge instance; ForgeWeapon raises it only
	/// outside the tutorial, before removing the secondary items from storage.
	/// </summary>
	public static event ForgeDelegate OnItemForged;

	public void ForgeWeapon(EquipableItemData _mainWeapon, List<EquipableItemData> _secondaryWeapons)
	{
		int expToSum = forgeWeaponsScriptable.GetExpToSumFromWeapon(_secondaryWeapons, _mainWeapon);
		// The ref overload overwrites expToSum with the leftover experience inside the reached
		// level, and that value is stored below.
		int newLevel = GetNewLevelFromExp(ref expToSum, _mainWeapon);
		
		// Must run before SetLevel, because GetFinalCost measures levels gained against the main
		// weapon's current forge level.
		FENLAREXResourcesCollection[] cost = GetCostToForgeWeapon(_mainWeapon,_secondaryWeapons);
		
		// In the tutorial the weapon is still upgraded and charged, but the event is not raised
		// and the secondary items stay in storage.
		if(!isTutorial)	
		{
			if (OnItemForged != null)
			{
				OnItemForged(_mainWeapon, _secondaryWeapons);
			}
			for (var i = 0; i < _secondaryWeapons.Count; i++)
			{
				EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_secondaryWeapons[i].objPath);

				// Wildcards live in the forgeWildcards store and other items in the armory, so
				// each is removed from the store that holds it.
				if (itemPrefab.equipmentInfo.isForgeWildCard)
				{
					GameFSM.gameData.RemoveForgeWildCard(_secondaryWeapons[i], false);
				}
				else
				{
					GameFSM.gameData.RemoveArmoryItem(_secondaryWeapons[i], false);
				}
			}
		}
		
		FENLAREXResourcesManager.Instance.TrySubstract(cost, null);
		// Logs the spend against the main weapon's objPath.
		EventTracker.Instance.RemoveResources(cost, EventTracker.ResourcesEventsTypes.ForgeWeapon, _mainWeapon.objPath);

		// Update the data
		_mainWeapon.SetLevel(newLevel);
		// Holds 0 when the level was clamped to the weapon's max forge level.
		_mainWeapon.SetExp(expToSum);
		// Empties the secondary-item selection so the window does not keep items that were just
		// consumed.
		CityHud.Instance.forgeSecondaryItemWindow.selectedItems.Clear();
		
		SaveGameManager.Instance.SaveGame();
	}

	public int GetMaxWeaponLevel(int _level)
    {
		// _level is a zero-based index; a value outside the array throws IndexOutOfRangeException.
		return maxWeaponForgeMetalevel[_level];
    }

	public int GetMaxWeaponLevel()
    {
		return GetMaxWeaponLevel(GetLevel() - 1);
    }
	
	/// <summary>
	/// Main items come from the armory only; secondary items also include the forge wildcards,
	/// appended after the armory items.
	/// </summary>
	public List<EquipableItemData> GetItemListForForgeItems(bool _isMainItem)
	{
		List<EquipableItemData> _allItems = null;

		if (_isMainItem)
		{
			_allItems = GameFSM.gameData.armory.GetAllItems();
		}
		else
		{
			_allItems = GameFSM.gameData.armory.GetAllItems();
			_allItems.AddRange(GameFSM.gameData.forgeWildcards.GetAllItems());
		}

		return _allItems;
	}

    public List<CityFighter> GetAllFighters()
    {
		return CityManager.Instance.GetAllFighters();
	}

	public int GetExpFromWeapon(EquipableItemData _weapon)
	{
		return _weapon.xp;
	}

	public int GetMaxLevelFromWeapon(EquipableItemData _weapon)
	{
		EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_weapon.objPath);
		// This cap clamps the results of both GetNewLevelFromExp overloads.
		return itemPrefab.equipmentInfo.maxForgeLevel;
	}

    /// <summary>
    /// A normal item adds its own exp-to-next-level times the gold multiplier of its metalevel,
    /// plus forge stones for its metalevel. A wildcard is priced against the main weapon instead.
    /// Gold per exp is the main weapon's exp-to-next-level times its multiplier, divided by
    /// maxWeaponXpPerLevel. For example, 200 × 1.5 = 300 gold over 100 gives 3 gold per exp.
    /// </summary>
    public FENLAREXResourcesCollection[] GetCostToForgeWeapon(EquipableItemData _mainWeapon, List<EquipableItemData> _weapons)
    {
		int totalGoldCost = 0;
		int totalForgePointCost = 0;

		EquipableItemPrefab mainItemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_mainWeapon.objPath);

		//Calc
		for (int i = 0; i < _weapons.Count; i++)
		{
			int expToNextLevel = 0;

			EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_weapons[i].objPath);

			float multiplier = 0;

			if (itemPrefab.equipmentInfo.type != EquipableType.FORGEWILDCARD)
			{
				expToNextLevel = forgeWeaponsScriptable.GetExpToNextLevelFromWeapon(_weapons[i]);
				multiplier = forgeWeaponsScriptable.GetGoldMultiplier(itemPrefab.equipmentInfo.metalevel);

				totalForgePointCost += (int)forgeWeaponsScriptable.GetForgeStone(forgeWeaponsScriptable.GetMetaLevelFromWeapon(_weapons[i]));

				// The sum is truncated after each item is added; for example, 10 + 7 × 1.5 = 20.5
				// becomes 20.
				totalGoldCost = (int)(totalGoldCost + expToNextLevel * multiplier);
			}
            else
			{

				//Forge WildCard Behaviour
				int maxWeaponXpPerLevel = Mathf.CeilToInt(forgeWeaponsScriptable.GetXPForItemAndLevel(_mainWeapon, 0) / forgeWeaponsScriptable.WEAPON_SECONDARY_XP_MODIFIER);
				expToNextLevel = forgeWeaponsScriptable.GetExpToNextLevelFromWeapon(_mainWeapon);

				//Cost
				multiplier = forgeWeaponsScriptable.GetGoldMultiplier(mainItemPrefab.equipmentInfo.metalevel);

				//Exp
				int expRemainToMaxLevel = forgeWeaponsScriptable.GetExpRemainToMaxLevel(_mainWeapon);

				//Compute
				int goldToPay = (int)(expToNextLevel * multiplier);
				float percentualValue = (float)goldToPay / maxWeaponXpPerLevel;
				int xpToAdd = itemPrefab.equipmentInfo.minExpToWildCard;
				// Multiplying before the integer division by 100 keeps precision; for example, 400
				// × 25 / 100 = 100 exp.
				int xpToLevel = forgeWeaponsScriptable.GetExpToASelectLevel(_mainWeapon, _mainWeapon.GetForgeLevel()) * itemPrefab.equipmentInfo.percentageForWildCard / 100;
				// The wildcard counts the larger of its minimum exp and that percentage. With 100
				// against a minimum of 50 it counts 100, and if only 80 exp remain to max level,
				// the cap below lowers it to 80.
				expToNextLevel = (xpToAdd <= xpToLevel) ? xpToLevel : xpToAdd;

				if (expRemainToMaxLevel < expToNextLevel)
				{
					expToNextLevel = expRemainToMaxLevel;
				}

				//Total Cost
				totalGoldCost = (int)(totalGoldCost + percentualValue * expToNextLevel);
			}
		}

		//Clamt maxCost for gold
		int maxCapacityGold = GetMaxResourceCapacity(ResourceTypes.GOLD);
		// Gold above what the city can store is paid in forge stones instead. For example, with a
		// cap of 10000 and a cost of 12000, the 2000 excess is valued in hard coin and divided by
		// the hard-coin value of one stone, rounded to the nearest whole stone. Gold is then set
		// to the cap.
		if (totalGoldCost > maxCapacityGold)
		{
			int diff = totalGoldCost - maxCapacityGold;

			//Convert to hard
			int diffInHard = FENLAREXResourcesManager.Instance.ConvertToHardCoin(ResourceTypes.GOLD, diff);

			//Convert to forgeStone cost
			int stoneToCoinConversion = FENLAREXResourcesManager.Instance.ConvertToHardCoin(ResourceTypes.FORGESTONE, 1);

			int forgeStones = Mathf.RoundToInt((float)diffInHard / stoneToCoinConversion);

			totalForgePointCost += forgeStones;
			totalGoldCost = maxCapacityGold;
		}

        // GetFinalCost reads gold at index 0 and forge stones at index 1, so this order must hold.
        FENLAREXResourcesCollection[] cost = {new FENLAREXResourcesCollection(ResourceTypes.GOLD, totalGoldCost), new FENLAREXResourcesCollection(ResourceTypes.FORGESTONE, totalForgePointCost) };

        return GetFinalCost(cost, _mainWeapon, _weapons);
    }

	public int GetMainStatFromWeapon(EquipableItemData _weapon)
    {
		EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_weapon.objPath);
		FighterStatModifierSO.SerializableFighterStatModifier _statModifierMain = itemPrefab.equipmentInfo.GetMainStat();
		// The main stat's value at the weapon's current forge level.
		return (int)_statModifierMain.GetValue(_weapon.GetForgeLevel());
	}

	public int GetLevelFromWeapon(EquipableItemData _weapon)
    {
		return _weapon.GetForgeLevel();
    }
  
	/// <summary>
	/// Walks levels upward while experience covers the next requirement; on return _exp holds the
	/// leftover experience inside the reached level. The result is clamped to the weapon's max
	/// forge level, and then _exp is 0, as past the max there is no level to fill.
	/// </summary>
	public int GetNewLevelFromExp(ref int _exp, EquipableItemData _weapon)
	{
		int tempLevel = _weapon.GetForgeLevel();
		int requiredExp = forgeWeaponsScriptable.GetExpToNextLevelFromWeapon(_weapon);
		int exp = _exp + _weapon.GetXpCurrentLevel();

		// For example, at level 2 with 30 exp in that level, _exp of 100 and 80 required, exp
		// starts at 130. The first pass stores 130 and leaves 50, so the level becomes 3 and the
		// requirement, say, 60. The second pass stores 50 and goes negative, which ends the loop.
		// The result is level 3 with _exp of 50, because _exp is saved before each subtraction.
		while (exp >= 0)
		{
			_exp = exp;
			exp -= requiredExp;

			if (exp >= 0)
			{
				tempLevel += 1;
				requiredExp = forgeWeaponsScriptable.GetExpToASelectLevel(_weapon, tempLevel);
			}
		}
		int maxLevelFromWeapon = GetMaxLevelFromWeapon(_weapon);
		if (tempLevel > maxLevelFromWeapon)
		{
			_exp = 0;
			return maxLevelFromWeapon;
		}
		else
		{
			return tempLevel;
		}
	}

	/// <summary>
	/// For example, with max level 5, level 4 and exp enough for three levels, this returns 5 by
	/// default but 7 with realNewLevel, which WillForgeAtMaxLevel relies on.
	/// </summary>
	public int GetNewLevelFromExp(int _exp, EquipableItemData _weapon, bool realNewLevel = false)
	{
		int newLevel = _weapon.GetForgeLevel();
		int requiredExp = forgeWeaponsScriptable.GetExpToNextLevelFromWeapon(_weapon);
		int exp = _exp + _weapon.GetXpCurrentLevel();
		int maxLevelFromWeapon = GetMaxLevelFromWeapon(_weapon);
		// Unlike the ref overload, zero exp skips the loop entirely, and the break at max level
		// stops further level gains unless realNewLevel asks for the level past it.
		while (exp > 0)
		{
			exp -= requiredExp;

			if (exp >= 0)
			{
				newLevel += 1;
				if (newLevel >= maxLevelFromWeapon && !realNewLevel)
					break;
				requiredExp = forgeWeaponsScriptable.GetExpToASelectLevel(_weapon, newLevel);
			}
		}
		if (realNewLevel)
		{
			return newLevel;
		}
		
		// Clamps a weapon that already starts above its max level.
		if (newLevel > maxLevelFromWeapon)
		{
			return maxLevelFromWeapon;
		}
		else
		{
			return newLevel;
		}
	}

	public int GetNewStatsFromLevel(int _nextLevel, EquipableItemData _weapon)
	{
		EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_weapon.objPath);
		FighterStatModifierSO.SerializableFighterStatModifier _statModifierMain = itemPrefab.equipmentInfo.GetMainStat();
		// Used to preview the main stat at a level that has not been reached yet.
		return (int)_statModifierMain.GetValue(_nextLevel);
	}

	public bool CanForge(EquipableItemData _item)
	{
        bool result = false;

        int maxForgeLevel = GetForgeMaxLevel();

		// Below 50, the item's lootMetalevel must not exceed the forge's max metalevel; for
		// example, a max of 3 rejects loot metalevel 4. At 50 or above, every item passes.
		if (maxForgeLevel < 50)
        {
			EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_item.objPath);
			int lootMetaLevel = itemPrefab.equipmentInfo.lootMetalevel;
			if (lootMetaLevel > maxForgeLevel)
            {
				result = false;
			}
            else
            {
				result = true;
			}
		}
        else
        {
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Unlike CanForge, there is no threshold of 50, and an item whose prefab has no main stat is
	/// always rejected.
	/// </summary>
	public bool HasWeaponsToForgeAsMain(EquipableItemData _item)
	{
		bool result = false;
		int maxForgeLevel = GetForgeMaxLevel();
		EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_item.objPath);
		int lootMetaLevel = itemPrefab.equipmentInfo.lootMetalevel;
		EquipableItemPrefab itemPrefabMain = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_item.objPath);
		FighterStatModifierSO.SerializableFighterStatModifier mainStat = itemPrefabMain.equipmentInfo.GetMainStat();

		if (mainStat != null)
		{
			if (lootMetaLevel > maxForgeLevel)
			{
				result = false;
			}
			else
			{
				result = true;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	public int GetForgeMaxLevel()
    {
		// Same index rule as GetMaxWeaponLevel(); a level-1 forge reads entry 0.
		return maxWeaponForgeMetalevel[GetLevel()-1];
	}

	public bool WillForgeAtMaxLevel(EquipableItemData _mainWeapon, List<EquipableItemData> _secondaryWeapons)
    {
		int expToSum = forgeWeaponsScriptable.GetExpToSumFromWeapon(_secondaryWeapons, _mainWeapon);
		// realNewLevel lets the level pass the max, so this returns true only when the gained exp
		// would go strictly beyond the max level, not when it lands exactly on it.
		int newLevel = GetNewLevelFromExp(expToSum, _mainWeapon, true);
		int maxLevelFromWeapon = GetMaxLevelFromWeapon(_mainWeapon);

		if (newLevel > maxLevelFromWeapon)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Recomputes the level gain; a transmutation stone of the main item's rarity is added for
	/// each level gained.
	/// </summary>
	public FENLAREXResourcesCollection[] GetFinalCost(FENLAREXResourcesCollection[] _cost, EquipableItemData _mainItem, List<EquipableItemData> _secondaryWeapons)
	{
		var expToSum = forgeWeaponsScriptable.GetExpToSumFromWeapon(_secondaryWeapons, _mainItem);
		// Recomputes the same level gain as ForgeWeapon; the main weapon must not have been
		// updated yet, or the difference would be lost.
		var newLevel = GetNewLevelFromExp(ref expToSum, _mainItem);

		var levelDifference = newLevel - _mainItem.GetForgeLevel();

		if (levelDifference > 0)
		{
			// The default is an R1 stone with quantity 0, so rarities outside R2 to R5 add a zero
			// third entry.
			var transmutationStones = new FENLAREXResourcesCollection(ResourceTypes.FORGE_TRANSMUTATION_STONE_R1, 0);
			// Get ItemPrefab data
			EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_mainItem.objPath);
			Rarity rarityByPrefab = itemPrefab.equipmentInfo.rarity; 
						
			switch (rarityByPrefab)
			{
				case Rarity.R2:
					transmutationStones = new FENLAREXResourcesCollection(ResourceTypes.FORGE_TRANSMUTATION_STONE_R2, levelDifference);
					break;
				case Rarity.R3:
					transmutationStones = new FENLAREXResourcesCollection(ResourceTypes.FORGE_TRANSMUTATION_STONE_R3, levelDifference);
					break;
				case Rarity.R4:
					transmutationStones = new FENLAREXResourcesCollection(ResourceTypes.FORGE_TRANSMUTATION_STONE_R4, levelDifference);
					break;
				case Rarity.R5:
					transmutationStones = new FENLAREXResourcesCollection(ResourceTypes.FORGE_TRANSMUTATION_STONE_R5, levelDifference);
					break;
			}
			
			FENLAREXResourcesCollection[] _resultCost = { _cost[0], _cost[1], transmutationStones };
			return _resultCost;
		}
		
		return _cost;
	}

    private int GetMaxResourceCapacity(ResourceTypes _resource)
    {
        int capacity = int.MaxValue;

        // The first building with a Warehouse able to hold the resource at level 1 decides the
        // value. An example is 3 warehouses allowed at the top HQ level × 5000 at the warehouse's
        // top level + 1000 initial = 16000. With no such building the value stays int.MaxValue, so
        // gold is never converted.
        foreach (var building in CityManager.Instance.availableBuildings)
        {
            Warehouse warehouse = building.GetComponent<Warehouse>();
            
            if (warehouse != null && warehouse.GetCapacity(_resource, 1) > 0)
            {
                int maxWarehouseLevel = warehouse.buildTaskProperty.levels.Length - 1;
                int maxBuildingsAvailable = warehouse.GetMaxBuildings(CityManager.Instance.GetMaxHqLevel() - 1);
                int maxWarehouseCapacity = warehouse.GetCapacity(_resource, maxWarehouseLevel);
                int initialCapacity = FENLAREXResourcesManager.Instance.GetResourceOption(_resource).initialCapacity;
                capacity = maxBuildingsAvailable * maxWarehouseCapacity + initialCapacity;
                break;
            }            
        }
        return capacity;
    }

	/// <summary>
	/// Unity's message for a tap on the forge: it opens the forge window.
	/// </summary>
	private void OnMouseUpAsButton()
	{
		CityHud.Instance.OpenForgeWindow(this);
	}
}
