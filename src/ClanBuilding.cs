using System;
using System.Collections.Generic;
using UnityEngine;

public class ClanBuilding : Building {
	public const string FAKE_DONATION_BONUS_BUILDING_ID = "ClanDonations";
	private const string BONUS_DATA_BUILDING_ID = "ClanBuilding";

	[Header("Batalla")]
	[Tooltip( "'Activation cost' of the combat request in orbes")]
	public int[] orbsActivationCostByLevel;

	[Tooltip( "Max capacity (Second attack - Second Consample resource)" )]
	public int[] maxCapacityForLevel;

	[Header("Donaciones")]
	public DonationsParameters[] donationsParametersTable;

	private bool refreshIsRunning;

	public bool IsPlayerPartOfAClan() {
		return true;
	}

	public int GetMaxOfferAllowed() {
		// Levels start at 1 while the array starts at 0, so level 1 reads element 0. A level above
		// the array length throws.
		return orbsActivationCostByLevel[ (GetLevel()-1) ];
	}

	/// <summary>
	/// This overload uses the argument directly as the index, with no minus one, unlike the
	/// parameterless overload.
	/// </summary>
	public int GetMaxCapacity( int _currentLevel ) {
		return maxCapacityForLevel[_currentLevel];
	}

	public int GetMaxCapacity() {
		return maxCapacityForLevel[GetLevel() - 1];
	}

	public override void InitializeBuilding(BuildingData _buildingData) {
		base.InitializeBuilding(_buildingData);

		if (GameFSM.gameData.HasSomeDonationActive()) {
			//Elimino los bonus de donaciones que ya han caducado
			for (int i = 0; i < GameFSM.gameData.clanDonationsBonuses.Count; i++) {
				BonusData bonusData = GameFSM.gameData.clanDonationsBonuses[i];

				// Expired bonuses are removed on load, so only the live ones count toward
				// HasSomeDonationActive and the per-resource lookups.
				float seconds = (float)GetBonusRemainingSeconds(bonusData);
				if (seconds <= 0) {
					GameFSM.gameData.clanDonationsBonuses.RemoveAt(i);
					// Step back after RemoveAt so the element that shifted into slot i is not
					// skipped.
					i--;
				}
			}
		}
	}

	#region API Methods

	/// <summary>
	/// Devuelve si hay alguna donacion activa
	/// </summary>
	/// <returns><c>true</c>, Hay donacion activa, <c>false</c> No hay donacion activa.</returns>
	public bool IsSomeDonationActive() {
		bool isSomeDonationActive = GameFSM.gameData.HasSomeDonationActive();
		return isSomeDonationActive;
	}

	/// <summary>
	/// Devuelve si la donacion especifica está activa
	/// </summary>
	/// <returns><c>true</c>, si la donacion está activa, <c>false</c> en caso contrario.</returns>
	/// <param name="_resourceType">Recurso de la donacion</param>
	/// <param name="_timeLeftInSeconds">Tiempo hasta la caducidad de la donacion</param>
	/// <param name="activeBonus">BonusData de la donacion activa. Null si no hay o el tipo de recurso no se corresponde con una donacion</param>
	public bool IsDonationActive(ResourceTypes _resourceType, DateTime _dateTimeNow, out float _timeLeftInSeconds, out BonusData activeBonus) {
		activeBonus = null;
		bool isDonationActive = false;
		_timeLeftInSeconds = 0f;

		DonationsParameters donationsParameters = SearchDonationParameters(_resourceType);

		if (donationsParameters != null) {
			string fakeId = donationsParameters.GenerateFakeIdForBonusData();
			BonusData bonusData = GameFSM.gameData.GetDonationBonusData(fakeId);
			// The out values are set only when a bonus under this resource's id exists and has
			// not expired.
			if (bonusData != null && GetBonusRemainingSeconds(bonusData) > 0) {
				activeBonus = bonusData;
				isDonationActive = true;
				_timeLeftInSeconds = (float)GetBonusRemainingSeconds(bonusData);
			}
		}

		return isDonationActive;
	}

	/// <summary>
	/// Retorna la donacion activa mas caduca
	/// </summary>
	/// <returns>The first active donation.</returns>
	public BonusData GetFirstActiveDonation() {
		BonusData bonusData = null;

		if (!IsSomeDonationActive())
			return bonusData;

		// The first unexpired entry is returned as the first active donation; this relies on the
		// list order kept by gameData.
		bonusData = GameFSM.gameData.clanDonationsBonuses.Find(_bonus => GetBonusRemainingSeconds(_bonus) > 0);

		return bonusData;
	}

	/// <summary>
	/// Registra una donacion en el clan
	/// </summary>
	/// <param name="_resourceType">Si existe una donacion activa del mismo recurso, la anterior sera eliminada.</param>
	public void RegisterDonation(ResourceTypes _resourceType, int _donationLevel) {
		DonationsParameters donationsParams = SearchDonationParameters(_resourceType);
		if (donationsParams == null) {
			return;
		}

		BonusData[] bonusDataList = null;

		// Non-fighter bonuses get one entry with a null key. Fighter bonuses get one entry per
		// stat, keyed by the stat name.
		if (!donationsParams.AffectsFighter()) {
			BonusData bonusData = new BonusData(BONUS_DATA_BUILDING_ID, donationsParams.bonusType, _donationLevel, null);
			bonusDataList = new BonusData[] { bonusData };
		} else {
			int length = donationsParams.fighterStats.Length;
			bonusDataList = new BonusData[length];
			for (int i = 0; i < length; i++) {	
				string key = donationsParams.fighterStats[i].name;			//En este caso, la key es el nombre de la estadistica

				BonusData bonusData = new BonusData(BONUS_DATA_BUILDING_ID, donationsParams.bonusType, _donationLevel, key);
				bonusDataList[i] = bonusData;
			}
		}

		// Every entry from one donation shares one expiry, counted from server time.
		DateTime expirationBonusTime = TimeManager.Instance.GetServerTime().AddHours( donationsParams.bonusDurationInHours );
		
		int n = bonusDataList.Length;

		// The value is clamped to the table, so all entries get the same amount. With values {5,
		// 10, 20}, level 7 gives 20 and level -1 gives 5.
		float value = donationsParams.GetValueAtLevel(_donationLevel);

        for (int i = 0; i < n; i++) {
			BonusData bonusData = bonusDataList[i];
			// The id depends only on resource and bonus type, so every stat entry and every later
			// donation of that resource share it; the per-resource lookups find donations by this
			// id.
			string donationFakeId = donationsParams.GenerateFakeIdForBonusData();
			
			GameFSM.gameData.AddDonationsBonus(bonusData, donationFakeId, value, donationsParams.associatedResource, expirationBonusTime);
		}

		// Affected buildings or fighters refresh after storage so they read the new bonus.
		RefreshCityAfterDonationRegister( donationsParams.bonusType );
	}

	/// <summary>
	/// Elimina donacion activa asociada a un bonus
	/// </summary>
	/// <param name="_bonusId">Identificador del bonus cuya donacion se eliminará.</param>
	public void RemoveDonation(string _bonusId) {
		BonusData bonusData = GameFSM.gameData.GetDonationBonusData(_bonusId);
		if (bonusData != null) {
			GameFSM.gameData.RemoveDonation(_bonusId);
			// The bonus type is taken before removal is applied to pick which city entities to
			// refresh.
			RefreshCityAfterDonationRegister( bonusData.bonusType );
		}
	}
	#endregion

	/// <summary>
	/// Busca los parametros de administracion de donaciones del recurso
	/// </summary>
	/// <returns>The donation parameters.</returns>
	/// <param name="_resourceTypes">El recurso del que se va a obtener los parametros</param>
	public DonationsParameters SearchDonationParameters( ResourceTypes _resourceTypes ) {
		DonationsParameters donationParams = null;

		for (int i = 0; i < donationsParametersTable.Length; i++) {
			// The first entry for a resource wins; later duplicates are never reached. Returns
			// null when none match.
			if (donationsParametersTable[i].associatedResource == _resourceTypes) {
				donationParams = donationsParametersTable[i];
				break;
			}
		}

		return donationParams;
	}

	/// <summary>
	/// Obtiene el valor en función a la donacion y el nivel especificados
	/// </summary>
	/// <returns>The donation bonus value.</returns>
	/// <param name="_resourceType">Recurso, para determinar los parametros de donaciones</param>
	/// <param name="_donationLevel">Nivel de donacion</param>
	public float GetDonationBonusValue( ResourceTypes _resourceType, int _donationLevel ) {
		float donationValue = 0;
		DonationsParameters parameters = SearchDonationParameters (_resourceType);

		if (parameters != null) {
			donationValue = parameters.GetValueAtLevel (_donationLevel);
		}

		return donationValue;
	}

	#region Private Methods

	/// <summary>
	/// Actualiza el estado de la ciudad después de registrar una donación
	/// </summary>
	/// <param name="bonusType">Tipo de bonus que se ha actualizado</param>
	private void RefreshCityAfterDonationRegister( BonusTypes bonusType ) {
		if (bonusType == BonusTypes.FIGHTER_STATS) {
			foreach (CityFighter fighter in CityManager.Instance.fighterEntities)
				fighter.RefreshStats ();
		} else if (bonusType == BonusTypes.PRODUCTION_SPEED) {
			List<ProductionBuilding> listProductionBuilding = CityManager.Instance.GetEntitiesOfType<ProductionBuilding>();
			for (int i = 0; i < listProductionBuilding.Count; i++)
				listProductionBuilding[i].RefreshActions();
		} else if (bonusType == BonusTypes.HEALING_TRAINING_TIME) {
		List<Infirmary> listInfirmary = CityManager.Instance.GetEntitiesOfType<Infirmary>();
				for (int i = 0; i < listInfirmary.Count; i++) {
					listInfirmary[i].RefreshActions();
				}

				List<TrainingBuilding> listTrainingBuilding = CityManager.Instance.GetEntitiesOfType<TrainingBuilding>();
				for (int i = 0; i < listTrainingBuilding.Count; i++) {
					listTrainingBuilding[i].RefreshActions();
				}
		}
	}

	/// <summary>
	/// Contempla si un bonus ha caducado
	/// </summary>
	/// <returns>Seconds remaining until the expiration date</returns>
	/// <param name="_bonusData">BonusData with the expiration date</param>
	public double GetBonusRemainingSeconds(BonusData _bonusData) {
		double secondsUntilExpiration = 0;
		// Negative once the expiry has passed; callers treat zero or less as expired.
		secondsUntilExpiration = (_bonusData.expirationDate - TimeManager.Instance.GetServerTime()).TotalSeconds;

		return secondsUntilExpiration;
	}

	#endregion

	[Serializable]
	public class DonationsParameters {
		public ResourceTypes associatedResource;
		public BonusTypes bonusType;
		public float[] bonusLevelValues;
		public int bonusDurationInHours;

		public FighterStatSO[] fighterStats;

		/// <summary>
		/// Indica si se afecta a fighters (FIGHTER_STATS)
		/// </summary>
		/// <returns><c>true</c>, si se afecta. <c>false</c> en caso contrario</returns>
		public bool AffectsFighter() {
			return bonusType == BonusTypes.FIGHTER_STATS;
		}

		/// <summary>
		/// Obtiene el valor que afectará en los calculos, dependiendo del nivel de donacion
		/// </summary>
		/// <returns>The level value.</returns>
		/// <param name="_donationLevel">Nivel de donacion</param>
		public float GetValueAtLevel( int _donationLevel ) {
			float donationValue = 0;
			// Clamping keeps any level in range, but an empty bonusLevelValues array still throws.
			int correctedLevel = Mathf.Clamp (_donationLevel, 0, bonusLevelValues.Length - 1);

			donationValue = bonusLevelValues [correctedLevel];

			return donationValue;
		}

		/// <summary>
		/// Genera el ID que se apuntará en el GSData, para saber si esta donacion ya existe.
		/// </summary>
		/// <returns>The fake identifier for bonus data.</returns>
		public string GenerateFakeIdForBonusData() {
			// The string form of both enums builds the id, so renaming an enum member changes the
			// id saved for donations.
			return string.Format( "{0}_{1}", associatedResource, bonusType );
		}
	}

	public int GetCalculatedMaxRequestOrbs()
	{
		// The base cap is 15. Each MAX_ORBS_PETITION perk adds its bonus scaled by the current
		// running total, so perks compound. For example, 15 with a bonus of 0.2 adds 3 for 18, and
		// a second 0.2 adds 4 (3.6 rounded) for 22.
		int maxCapacity = 15;

		PerksManager.instance.PerkAction(PerkType.MAX_ORBS_PETITION, (perk, data) =>
		{
			var calculated = maxCapacity * data.bonusValue;
			// Mathf.RoundToInt rounds halves to even, so 2.5 becomes 2.
			maxCapacity += Mathf.RoundToInt(calculated);
		}, () =>
		{
		});

		return maxCapacity;
	}
}
