using UnityEngine;
using UnityEngine.UI;

public class Merchant : Building
{
	[SerializeField]
	MerchantFreeChestVIPController freeVIPChest;
	
	public string[] objectsToEnableWhenLocked;
	public string[] objectsToDisableWhenLocked;
	public string tordoName;
	public string tordoAnimationName;
	GameObject tordoGameObject;

	// The building's model (its prefab's path) and the headquarters level that unlocks the merchant:
	// until then it shows its locked look. Set from the city's data (City/Merchant.json).
	public GameObject model;
	public int requiredHqLevel;
	private bool locked;

	/// <summary>
	/// Places the model and gives the VIP chest its values (before they wake, as the prefab would),
	/// then shows the locked look if the headquarters is below the merchant's level.
	/// </summary>
	public override void InitializeBuilding(BuildingData _buildingData)
	{
		base.InitializeBuilding(_buildingData);
		meshTransform = Instantiate(model, transform).transform;
		CityManager.LoadValues(freeVIPChest, "MerchantFreeChestVIPController");
		locked = GameFSM.gameData.GetHqLevel() < requiredHqLevel;
		ToggleObjectsToEnableWhenLocked(locked);
	}

	protected override void Update()
	{
		if (locked && GameFSM.gameData.GetHqLevel() >= requiredHqLevel)
		{
			locked = false;
			ToggleObjectsToEnableWhenLocked(false);
			TordoAnimation();
		}
	}

	/// <summary>
	/// Passing true shows the locked-state objects and hides the others; false does the reverse.
	/// Names not found under meshTransform are skipped.
	/// </summary>
	public void ToggleObjectsToEnableWhenLocked(bool _toggle)
	{
		for (int i = 0; i < objectsToEnableWhenLocked.Length; i++)
		{
			var aChildName = objectsToEnableWhenLocked[i];
			var hiddenChild = meshTransform.Find(aChildName);
			if (hiddenChild != null)
			{
				if (aChildName == tordoName)
				{
					// Caches the object so TordoAnimation works only after this toggle has run
					// once with it present.
					tordoGameObject = hiddenChild.gameObject;
				}
				hiddenChild.gameObject.SetActive(_toggle);
			}
		}
		
		for (int i = 0; i < objectsToDisableWhenLocked.Length; i++)
		{
			var aChildName = objectsToDisableWhenLocked[i];
			var hiddenChild = meshTransform.Find(aChildName);
			if (hiddenChild != null)
			{
				hiddenChild.gameObject.SetActive(!_toggle);
			}
		}
	}

	public void TordoAnimation()
	{
		if (tordoGameObject != null)
		{
			tordoGameObject.SetActive(true);
			tordoGameObject.GetComponent<Animation>().Play(tordoAnimationName);
			SoundManager.Instance.Play2DSound(unlockBuildingSound, SoundManager.SoundMangerAudiomixers.FX);
		}
	}
}
