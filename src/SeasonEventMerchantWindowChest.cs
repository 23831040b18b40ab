/*
 * Drives one chest card of the merchant window, configured as regular or special from the carnival
 * data. Initialize, run on every Open of the window, reads the chest's open cost, purchasable
 * keys, prefab path and reward content, shows them, hooks buy, resource-change and scene-exit
 * handlers, and loads the chest prefab to snapshot as its thumbnail. The buy button closes the
 * window and opens the hard-currency purchase window, which reopens the merchant afterwards; the
 * open button, when paid, subtracts the cost and hands off to the window's ShowRewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class SeasonEventMerchantWindowChest : MonoBehaviour
{
    private const string SEASON_MERCHANT_CHEST_NOT_RESOURCES_ERROR_KEY = "SEASON_MERCHANT_CHEST_NOT_RESOURCES_ERROR_KEY";

    public enum ChestType
    {
        REGULAR, SPECIAL
    }

    public ChestType type;

    public Thumbnail thumbnail;

    public FENLAREXResourceIconPair buyResource;
    public FENLAREXResourceIconPair openResource;
    public MerchantResourcesBarUpdate userResources;
    public RebornButton buyButton;
    public FENLAREXMultiResourceButton openButton;

    private FENLAREXResourcesCollection[] costToOpen;
    private FENLAREXResourcesCollection[] resourcesToBuy;
    private string chestPath;
    private ChestReward.ChestRewardInfo chestContent;

    private SeasonEventMerchantWindow window;

    public void Initialize(SerializableCarnival _event, SeasonEventMerchantWindow _window)
    {
        // Removing before adding keeps a single subscription when Initialize runs on each Open.
        buyButton.OnClickEvent -= OnClickBuyButton;
        buyButton.OnClickEvent += OnClickBuyButton;

        FENLAREXResourcesManager.Instance.OnResourcesModified -= UpdateResources;
        FENLAREXResourcesManager.Instance.OnResourcesModified += UpdateResources;
        GameFSM.SceneExit -= OnSceneExit;
        GameFSM.SceneExit += OnSceneExit;

        window = _window;

        if (type == ChestType.REGULAR)
        {
            costToOpen = _event.GetSmallChestOpenCost();
            resourcesToBuy = _event.GetSmallChestResourcesToBuy();
            chestPath = _event.GetSmallChestPath();
            chestContent = _event.GetSmallChestContent();
        }
        else
        {
            costToOpen = _event.GetSpecialChestOpenCost();
            resourcesToBuy = _event.GetSpecialChestResourcesToBuy();
            chestPath = _event.GetSpecialChestPath();
            chestContent = _event.GetSpecialChestContent();
        }

        // Only the first entry of each cost array drives the resource bar and the buy icon, so
        // both arrays need at least one element.
        userResources.type = costToOpen[0].type;
        userResources.UpdateResourceValues();

        openButton.Initialize(costToOpen, 1e7f, OnClickOpenButton, "_GET_IT");

        buyResource.Set(resourcesToBuy[0].quantity, FENLAREXResourcesManager.Instance.GetResourceIcon(resourcesToBuy[0].type).sprite);

        CreateRender(chestPath);
    }

    /// <summary>
    /// Detaches the handlers Initialize attached; the next Initialize attaches them again.
    /// </summary>
    private void OnSceneExit()
    {
        GameFSM.SceneExit -= OnSceneExit;
        buyButton.OnClickEvent -= OnClickBuyButton;
        FENLAREXResourcesManager.Instance.OnResourcesModified -= UpdateResources;
    }

    /// <summary>
    /// Any resource change, of whatever type, refreshes the bar and rebuilds the open button with
    /// the same cost.
    /// </summary>
    private void UpdateResources(ResourceTypes _resource, int _oldQuantity, int _newQuantity, Transform _source)
    {
        userResources.UpdateResourceValues();
        openButton.Initialize(costToOpen, 1e7f, OnClickOpenButton, "_GET_IT");
    }

    public void UptadeResourcesInfo()
    {
        userResources.UpdateResourceValues();
        openButton.Initialize(costToOpen, 1e7f, OnClickOpenButton, "_GET_IT");
    }

    private void OnClickBuyButton(GameObject _source)
    {
        FENLAREXResourcesCollection buyCost = new FENLAREXResourcesCollection();
        buyCost.type = resourcesToBuy[0].type;
        // The buy window receives the key quantity negated, so 3 keys become -3.
        buyCost.quantity = resourcesToBuy[0].quantity * -1;

        window.Close();

        // The callback reopens the window whether or not the purchase was paid, so Open rebuilds
        // the screen.
        FENLAREXBuyHardWindow.Instance.Open("SPECIAL_SEASON_KEY_MESSAGE", (bool _paid) => window.Open(), null, new ResourcesCollection<ResourceTypes>[] { buyCost });

    }

    /// <summary>
    /// On success the cost is subtracted here, and ShowRewards then reports the same cost to the
    /// tracker.
    /// </summary>
    private void OnClickOpenButton(bool _payed)
    {
        if(_payed)
        {
            EventTracker.Instance.EventSeasonChest(type.ToString());
            FENLAREXResourcesManager.Instance.TrySubstract(costToOpen);
            window.ShowRewards(type.ToString(), costToOpen, chestPath, chestContent);
        }
        else
        {
            ErrorMessageManager.Instance.ShowError(RebornLocalization.Get(SEASON_MERCHANT_CHEST_NOT_RESOURCES_ERROR_KEY), true);
        }
    }


    /// <summary>
    /// Create a spinned chest and takes a snapshot of it to use as thumbnail
    /// </summary>
    public void CreateRender(string _path)
    {
        StartCoroutine(CreateRenderFromPath(_path, (GameObject _chest) =>
        {
            // Runs after an asynchronous load, when the card may be destroyed or hidden; in both
            // cases the loaded instance is destroyed instead of left in the scene.
            if (this == null)
            {
                Destroy(_chest);
                return;
            }

            if(!gameObject.activeSelf)
            {
                Destroy(_chest);
                return;
            }

            // A failed load brings no chest to snapshot.
            if (_chest == null)
            {
                return;
            }

            thumbnail.TakeSnapshot(_chest.name, _chest, "DEFAULT");
        }));
    }

    /// <summary>
    /// Loads the prefab at the given Resources path asynchronously, instantiates it if found, and
    /// calls the callback once, with null when nothing loaded.
    /// </summary>
    public virtual IEnumerator CreateRenderFromPath(string _chest, Action<GameObject> _callback)
    {
        GameObject chestInstance = null;
        ResourceRequest request = Resources.LoadAsync(_chest);
        yield return request;

        if (request == null || request.asset == null)
        {
        }
        else
        {
            chestInstance = Instantiate(request.asset) as GameObject;
        }

        _callback(chestInstance);
    }
}
