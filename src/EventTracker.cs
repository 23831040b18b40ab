/*
 * Writes analytics events to the log through one shared instance that is created the first time it
 * is read. Each event method formats its event's name and fields into a single Debug.Log line. The
 * two RemoveResources overloads log nothing themselves: they pass each cost to RemoveResource, so
 * one line is written per resource. Nothing is kept between calls, so the methods can be called in
 * any order.
 */
using UnityEngine;

/// <summary>
/// Sends the game's analytics events; here each event goes to the log.
/// </summary>
public class EventTracker
{
	/// <summary>
	/// Stays null until Instance is first read.
	/// </summary>
	private static EventTracker instance;

	public static EventTracker Instance
	{
		get
		{
			// The first read creates the tracker; every later read returns that same object.
			if (instance == null)
				instance = new EventTracker();
			return instance;
		}
	}

	public void ClanChestChallengeEnd(int userScore, int clanScore, string result, string squadID, string challengeID)
	{
		Debug.Log(string.Format("Event clanChestChallengeEnd: userScore={0} clanScore={1} result={2} squadID={3} challengeID={4}",
			userScore, clanScore, result, squadID, challengeID));
	}

	public void AbTest(string groupName, string experimentName)
	{
		Debug.Log(string.Format("Event abTest: group={0} experiment={1}", groupName, experimentName));
	}

	public void EngageCustom(GameOfferProperties offer)
	{
		// The offer must not be null, because its id and consumeId are read directly.
		Debug.Log(string.Format("Event engageCustom: offer={0} consumeId={1}", offer.id, offer.consumeId));
	}

	/// <summary>
	/// The reason a resource moved; it is logged by its name, for example ForgeWeapon.
	/// </summary>
	public enum ResourcesEventsTypes
	{
		Gladiator,
		ForgeWeapon,
		Purchase,
		SeasonMerchant
	}

	// The city's spending.
	public void RemoveResource(ResourceTypes type, int quantity, ResourcesEventsTypes reason, string source)
	{
		Debug.Log(string.Format("Event removeResource: type={0} quantity={1} reason={2} source={3}", type, quantity, reason, source));
	}

	public void RemoveResources(FENLAREXResourcesCollection[] costs, ResourcesEventsTypes reason, string source)
	{
		// An empty array logs nothing; an array of two costs logs two removeResource lines, one
		// per resource.
		foreach (FENLAREXResourcesCollection cost in costs)
		{
			RemoveResource(cost.type, cost.quantity, reason, source);
		}
	}

	// The merchant: the free VIP chest opened, the season event's merchant opened and its chests.
	public void UIInteraction(string action, string element, string elementType)
	{
		Debug.Log(string.Format("Event uiInteraction: action={0} element={1} type={2}", action, element, elementType));
	}

	public void VIPChestOpened()
	{
		Debug.Log("Event vipChestOpened");
	}

	public void EventSeasonMerchant()
	{
		Debug.Log("Event eventSeasonMerchant");
	}

	public void EventSeasonChest(string chestType)
	{
		Debug.Log(string.Format("Event eventSeasonChest: chest={0}", chestType));
	}

	// The store's events.
	public void ShopEntered(string context)
	{
		Debug.Log(string.Format("Event shopEntered: context={0}", context));
	}

	public void TabViewed(string tab)
	{
		Debug.Log(string.Format("Event tabViewed: tab={0}", tab));
	}

	public void purchaseVerification(string message, string transactionId)
	{
		Debug.Log(string.Format("Event purchaseVerification: message={0} transaction={1}", message, transactionId));
	}

	public void InAppReceived(string item)
	{
		Debug.Log(string.Format("Event inAppReceived: item={0}", item));
	}

	public void AddResource(ResourceTypes type, int quantity, ResourcesEventsTypes reason, string source)
	{
		Debug.Log(string.Format("Event addResource: type={0} quantity={1} reason={2} source={3}", type, quantity, reason, source));
	}

	public void GladiatorClassShowInOffer(string unlockGroup)
	{
		Debug.Log(string.Format("Event gladiatorClassShowInOffer: class={0}", unlockGroup));
	}

	// The statues' events.
	public void RemoveResources(FENLAREXResourcesCollection cost, ResourcesEventsTypes reason, string source)
	{
		// Gives the same line as one entry of the array overload, so single and multiple costs are
		// logged alike.
		RemoveResource(cost.type, cost.quantity, reason, source);
	}

	public void GladiatorStatueOpen(StatueSO statue, FighterData fighter)
	{
		// The statue's id and the fighter's type and rarity are read, so neither argument may be
		// null.
		Debug.Log(string.Format("Event gladiatorStatueOpen: statue={0} class={1} rarity={2}", statue.id, fighter.type, fighter.rarity));
	}
}
