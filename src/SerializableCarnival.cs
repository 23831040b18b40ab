/*
 * Carnival settings as plain fields: Json.NET fills the private fields through JsonProperty, and
 * Unity serializes them through SerializeField. Each getter hands back the stored field unchanged,
 * so an array returned by a getter is the entry's own array, and a change to its items changes the
 * entry. No getter checks for null.
 */
using System;
using Newtonsoft.Json;
using Reborn;
using UnityEngine;

/// <summary>
/// A season event's carnival, read from the server's carnivals collection: the spin cost, the small
/// and the special chest (their keys, the keys' price, model and content) and the theme weapons.
/// </summary>
[Serializable]
public class SerializableCarnival : CollectionEntry
{
    /// <summary>
    /// The single spin cost sits beside the per-chest arrays of open costs and resources to buy,
    /// and the two groups are kept apart.
    /// </summary>
    [JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection m_spinCost;

    /// <summary>
    /// None of the array fields has an initializer, so an array left out of the JSON stays null
    /// rather than empty.
    /// </summary>
    [JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_smallChestOpenCost;

    [JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_smallChestResourcesToBuy;

    [JsonProperty]
    [SerializeField]
    private string m_smallChestPath;

    [JsonProperty]
    [SerializeField]
    private ChestReward.ChestRewardInfo m_smallChestContent;

    [JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_specialChestOpenCost;

    [JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_specialChestResourcesToBuy;

    [JsonProperty]
    [SerializeField]
    private string m_specialChestPath;

    [JsonProperty]
    [SerializeField]
    private ChestReward.ChestRewardInfo m_specialChestContent;

    /// <summary>
    /// Each theme weapon is listed by a path string, and no loaded asset is kept here.
    /// </summary>
    [JsonProperty]
    [SerializeField]
    private string[] m_themeWeaponsPaths;

    [JsonProperty]
    [SerializeField]
    private string m_windowItemsName;

    public FENLAREXResourcesCollection GetCarnivalSpinCost()
    {
        return m_spinCost;
    }

    public FENLAREXResourcesCollection[] GetSmallChestOpenCost()
    {
        return m_smallChestOpenCost;
    }

    public FENLAREXResourcesCollection[] GetSmallChestResourcesToBuy()
    {
        return m_smallChestResourcesToBuy;
    }

    public string GetSmallChestPath()
    {
        return m_smallChestPath;
    }

    public ChestReward.ChestRewardInfo GetSmallChestContent()
    {
        return m_smallChestContent;
    }

    public FENLAREXResourcesCollection[] GetSpecialChestOpenCost()
    {
        return m_specialChestOpenCost;
    }

    public FENLAREXResourcesCollection[] GetSpecialChestResourcesToBuy()
    {
        return m_specialChestResourcesToBuy;
    }

    public string GetSpecialChestPath()
    {
        return m_specialChestPath;
    }

    public ChestReward.ChestRewardInfo GetSpecialChestContent()
    {
        return m_specialChestContent;
    }

    public string[] GetThemeWeaponsPaths()
    {
        return m_themeWeaponsPaths;
    }

    /// <summary>
    /// The localization key that names the theme weapons in the event windows.
    /// </summary>
    public string GetWindowItemsName()
    {
        return m_windowItemsName;
    }
}
