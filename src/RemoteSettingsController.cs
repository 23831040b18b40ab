/*
 * Fills live game settings from Unity Remote Settings, falling back to a default settings asset
 * for any key the service lacks. Awake registers a static instance and creates an empty settings
 * object. Initialized must run later, once GameFSM.gameData holds the user's creation date. FTUE
 * and targeting values are read remotely only when their start date parses and is not after that
 * creation date; otherwise every field in the group is reset to defaults. Experiment group
 * assignments are reported to EventTracker. For four groups, this is skipped when the experiment
 * name contains NO_EXPERIMENT.
 */
using System;
using VALVAVEL.Utils;
using UnityEngine;
using UnityEngine.Events;

public class RemoteSettingsController : MonoBehaviour{

    /// <summary>
    /// Any experiment name containing this text suppresses its A/B test event.
    /// </summary>
    private const string NO_EXPERIMENT = "NO EXPERIMENT";

    /// <summary>
    /// Source of the fallback value for every remote key. It is only read here.
    /// </summary>
    [SerializeField] private GameSettingsSO m_defaultSettings;
    /// <summary>
    /// Awake replaces this with a new instance, so any inspector assignment is not kept at runtime.
    /// </summary>
    [SerializeField] private GameSettingsSO m_liveSettings;
    /// <summary>
    /// Initialized does not touch this. It is only exposed through SecondsForFreeButtonToAppear.
    /// </summary>
    [SerializeField] private int m_secondsForFreeButtonToAppear;

    public GameSettingsSO LiveSettings {
        get { return m_liveSettings; }
        set { m_liveSettings = value; }
    }
    
    public int SecondsForFreeButtonToAppear {
        get { return m_secondsForFreeButtonToAppear; }
        set { m_secondsForFreeButtonToAppear = value; }
    }
    
    private static RemoteSettingsController instace;

    public static RemoteSettingsController Instance {
        get { return instace; }
    }
    
    /// <summary>
    /// Instance is null before Awake and after OnDestroy. If several controllers exist, the last
    /// one to wake wins.
    /// </summary>
    private void Awake() {
        instace = this;
        
        // Until Initialized runs, the new object holds only its type defaults.
        m_liveSettings = ScriptableObject.CreateInstance<GameSettingsSO>();
    }

    private void OnDestroy() {
        instace = null;
    }

    public void Initialized() {
        
        // Key strings must match the remote configuration exactly, and some differ from the field
        // names, such as PiggyBankOption and NewShopOption.
        m_liveSettings.PiggyBankExperimentName = RemoteSettings.GetString("PiggyBankExperimentName", m_defaultSettings.PiggyBankExperimentName);
        m_liveSettings.PiggyBankGroupName = RemoteSettings.GetString("PiggyBankGroupName", m_defaultSettings.PiggyBankGroupName);        
        m_liveSettings.PiggyBank = RemoteSettings.GetBool("PiggyBankOption", m_defaultSettings.PiggyBank);
        
        m_liveSettings.FtueStartDate = RemoteSettings.GetString("FTUEStartDate", m_defaultSettings.FtueStartDate);
        DateTime FtueDateTemp;
        // If the date fails to parse, the else branch applies the defaults.
        bool IsFtueDateOk = DateTime.TryParse(m_liveSettings.FtueStartDate, out FtueDateTemp); 
        // A user created on or after the start date gets the remote FTUE values. A user created
        // before it keeps the defaults.
        if (IsFtueDateOk && FtueDateTemp <= GameFSM.gameData.m_createUserDate) {
            // The default enum is turned into a string so remote and default values pass through
            // the same ToEnum conversion.
            m_liveSettings.Ftue = RemoteSettings.GetString("FTUEOption", m_defaultSettings.Ftue.ToString()).ToEnum(SegmentTypes.A);
            m_liveSettings.FtueExperimentName = RemoteSettings.GetString("FTUEExperimentName", m_defaultSettings.FtueExperimentName);
            m_liveSettings.FtueGroupName = RemoteSettings.GetString("FTUEGroupName", m_defaultSettings.FtueGroupName);
            // Sent whenever this branch runs, with no NO_EXPERIMENT check.
            EventTracker.Instance.AbTest(m_liveSettings.FtueGroupName, m_liveSettings.FtueExperimentName);
        }
        else {
            // The start date is reset too, so a rejected remote date does not stay in the live
            // settings.
            m_liveSettings.FtueStartDate = m_defaultSettings.FtueStartDate;
            m_liveSettings.Ftue = m_defaultSettings.Ftue;
            m_liveSettings.FtueExperimentName = m_defaultSettings.FtueExperimentName;
            m_liveSettings.FtueGroupName = m_defaultSettings.FtueGroupName;
        }
        
        // Targeting uses the same start-date gate as FTUE.
        m_liveSettings.TargetingStartDate = RemoteSettings.GetString("TagetingStartDate", m_defaultSettings.TargetingStartDate);
        DateTime TargetDateTemp;
        bool IsTargetDateOk = DateTime.TryParse(m_liveSettings.TargetingStartDate, out TargetDateTemp); 
        if (IsTargetDateOk && TargetDateTemp <= GameFSM.gameData.m_createUserDate) {
            m_liveSettings.Targeting = RemoteSettings.GetBool("TargetingOption", m_defaultSettings.Targeting);
            m_liveSettings.TargetingExperimentName = RemoteSettings.GetString("TargetingExperimentName", m_defaultSettings.TargetingExperimentName);
            m_liveSettings.TargetingGroupName = RemoteSettings.GetString("TargetingGroupName", m_defaultSettings.TargetingGroupName);
            // Also sent without a NO_EXPERIMENT check.
            EventTracker.Instance.AbTest(m_liveSettings.TargetingGroupName, m_liveSettings.TargetingExperimentName);
        }
        else {
            // Every targeting field goes back to its default, including the start date.
            m_liveSettings.TargetingStartDate = m_defaultSettings.TargetingStartDate;            
            m_liveSettings.Targeting = m_defaultSettings.Targeting;
            m_liveSettings.TargetingExperimentName = m_defaultSettings.TargetingExperimentName;
            m_liveSettings.TargetingGroupName = m_defaultSettings.TargetingGroupName;
        }

        // Customization, NewStore and FreeButton have no date gate and are always read remotely.
        m_liveSettings.Customization = RemoteSettings.GetString("CustomizationOption", m_defaultSettings.Customization.ToString()).ToEnum(SegmentTypes.A);
        m_liveSettings.CustomizationExperimentName = RemoteSettings.GetString("CustomizationExperimentName", m_defaultSettings.CustomizationExperimentName);
        m_liveSettings.CustomizationGroupName = RemoteSettings.GetString("CustomizationGroupName", m_defaultSettings.CustomizationGroupName);
        
        m_liveSettings.NewStore = RemoteSettings.GetBool("NewShopOption", m_defaultSettings.NewStore);
        m_liveSettings.NewStoreExperimentName = RemoteSettings.GetString("NewStoreExperimentName", m_defaultSettings.NewStoreExperimentName);
        m_liveSettings.NewStoreGroupName = RemoteSettings.GetString("NewShopGroupName", m_defaultSettings.NewStoreGroupName);
        
        m_liveSettings.FreeButton = RemoteSettings.GetBool("FreeButtonOption", m_defaultSettings.FreeButton);
        m_liveSettings.FreeButtonExperimentName = RemoteSettings.GetString("FreeButtonExperimentName", m_defaultSettings.FreeButtonExperimentName);
        m_liveSettings.FreeButtonGroupName = RemoteSettings.GetString("FreeButtonGroupName", m_defaultSettings.FreeButtonGroupName);
        
        
        // Offer fields are copied as they are. Days and durations stay strings and hours stay
        // ints, with no parsing here.
        m_liveSettings.Offer1Name = RemoteSettings.GetString("Offer1Name", m_defaultSettings.Offer1Name);
        m_liveSettings.Offer1Id = RemoteSettings.GetString("Offer1Id", m_defaultSettings.Offer1Id);
        m_liveSettings.Offer1StartDay = RemoteSettings.GetString("Offer1StartDay", m_defaultSettings.Offer1StartDay);
        m_liveSettings.Offer1StartHour = RemoteSettings.GetInt("Offer1StartHour", m_defaultSettings.Offer1StartHour);      
        m_liveSettings.Offer1FinishDay = RemoteSettings.GetString("Offer1FinishDay", m_defaultSettings.Offer1FinishDay);
        m_liveSettings.Offer1FinishHour = RemoteSettings.GetInt("Offer1FinishHour", m_defaultSettings.Offer1FinishHour);
        m_liveSettings.Offer1Duration = RemoteSettings.GetString("Offer1Duration", m_defaultSettings.Offer1Duration);
        m_liveSettings.Offer1InApp1 = RemoteSettings.GetString("Offer1InApp1", m_defaultSettings.Offer1InApp1);
        m_liveSettings.Offer1InApp2 = RemoteSettings.GetString("Offer1InApp2", m_defaultSettings.Offer1InApp2);
        m_liveSettings.Offer1InApp3 = RemoteSettings.GetString("Offer1InApp3", m_defaultSettings.Offer1InApp3);
        m_liveSettings.Offer1ShowDuration = RemoteSettings.GetBool("Offer1ShowDuration", m_defaultSettings.Offer1ShowDuration);
        m_liveSettings.Offer1MultiPurchase = RemoteSettings.GetBool("Offer1Multipurchase", m_defaultSettings.Offer1MultiPurchase);
        
        m_liveSettings.Offer2Name = RemoteSettings.GetString("Offer2Name", m_defaultSettings.Offer2Name);
        m_liveSettings.Offer2Id = RemoteSettings.GetString("Offer2Id", m_defaultSettings.Offer2Id);
        m_liveSettings.Offer2StartDay = RemoteSettings.GetString("Offer2StartDay", m_defaultSettings.Offer2StartDay);
        m_liveSettings.Offer2StartHour = RemoteSettings.GetInt("Offer2StartHour", m_defaultSettings.Offer2StartHour);      
        m_liveSettings.Offer2FinishDay = RemoteSettings.GetString("Offer2FinishDay", m_defaultSettings.Offer2FinishDay);
        m_liveSettings.Offer2FinishHour = RemoteSettings.GetInt("Offer2FinishHour", m_defaultSettings.Offer2FinishHour);
        m_liveSettings.Offer2Duration = RemoteSettings.GetString("Offer2Duration", m_defaultSettings.Offer2Duration);
        m_liveSettings.Offer2InApp1 = RemoteSettings.GetString("Offer2InApp1", m_defaultSettings.Offer2InApp1);
        m_liveSettings.Offer2InApp2 = RemoteSettings.GetString("Offer2InApp2", m_defaultSettings.Offer2InApp2);
        m_liveSettings.Offer2InApp3 = RemoteSettings.GetString("Offer2InApp3", m_defaultSettings.Offer2InApp3);
        m_liveSettings.Offer2ShowDuration = RemoteSettings.GetBool("Offer2ShowDuration", m_defaultSettings.Offer2ShowDuration);
        m_liveSettings.Offer2MultiPurchase = RemoteSettings.GetBool("Offer2MultiPurchase", m_defaultSettings.Offer2MultiPurchase);

        // Runs after all live values are set, so the savings controller gets the remote piggy bank
        // flag.
        HardCoinsSavingsController.SetSavingsState(m_liveSettings.PiggyBank);
        
        // This is a substring test, so any name that contains the marker suppresses the event.
        if (!m_liveSettings.PiggyBankExperimentName.Contains(NO_EXPERIMENT)) {
            EventTracker.Instance.AbTest(m_liveSettings.PiggyBankGroupName, m_liveSettings.PiggyBankExperimentName);
        }
        
        if (!m_liveSettings.NewStoreExperimentName.Contains(NO_EXPERIMENT)) {
            EventTracker.Instance.AbTest(m_liveSettings.NewStoreGroupName, m_liveSettings.NewStoreExperimentName);
        }
        
        if (!m_liveSettings.CustomizationExperimentName.Contains(NO_EXPERIMENT)) {
            EventTracker.Instance.AbTest(m_liveSettings.CustomizationGroupName, m_liveSettings.CustomizationExperimentName);
        }
        
        if (!m_liveSettings.FreeButtonExperimentName.Contains(NO_EXPERIMENT)) {
            EventTracker.Instance.AbTest(m_liveSettings.FreeButtonGroupName, m_liveSettings.FreeButtonExperimentName);
        }
        
    }
    
}
