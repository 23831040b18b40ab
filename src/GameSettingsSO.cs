/*
 * Holds, as a ScriptableObject asset, the settings for several experiments and two timed offers.
 * Each experiment has an on flag or a SegmentTypes value, plus experiment and group name strings,
 * and some also have a start date. Each offer has a name, a start and finish day and hour, an id,
 * a duration, three in-app strings and two display flags. Every public property is a plain getter
 * and setter over one serialized field, with no checks, parsing or change events. Readers
 * therefore get exactly what the Inspector or a caller last stored.
 */
using UnityEngine;

public class GameSettingsSO : ScriptableObject {
    /// <summary>
    /// Feature switches default to off. The two SegmentTypes fields have no initializer, so they
    /// start at the enum's zero value.
    /// </summary>
    [SerializeField] bool m_piggyBank = false;
    [SerializeField] SegmentTypes m_ftue;
    [SerializeField] SegmentTypes m_customization;
    [SerializeField] bool m_newStore = false;
    [SerializeField] bool m_targeting = false;
    [SerializeField] bool m_freeButton = false;

    /// <summary>
    /// Offer hours are plain ints with no range check, stored apart from the day strings they pair
    /// with; nothing here combines them into a time.
    /// </summary>
    [SerializeField] int m_offer1StartHour;
    [SerializeField] int m_offer1FinishHour;
    [SerializeField] bool m_offer1ShowDuration;
    [SerializeField] bool m_offer1MultiPurchase;

    [SerializeField] int m_offer2StartHour;
    [SerializeField] int m_offer2FinishHour;
    [SerializeField] bool m_offer2ShowDuration;
    [SerializeField] bool m_offer2MultiPurchase;

    /// <summary>
    /// The Header attributes sit on the string fields. In the Inspector, the flag, segment and hour
    /// fields above therefore appear first under no heading, and the headings group only the
    /// strings.
    /// </summary>
    [Header("Piggy Bank")] [SerializeField] string m_piggyBankExperimentName = string.Empty;
    /// <summary>
    /// String settings start as empty strings rather than null, so readers can compare or measure
    /// them without a null check, unless a setter stores null.
    /// </summary>
    [SerializeField] string m_piggyBankGroupName = string.Empty;

    [Header("FTUE")] [SerializeField] string m_ftueExperimentName = string.Empty;
    [SerializeField] string m_ftueGroupName = string.Empty;
    /// <summary>
    /// Dates are kept as raw strings; no format is parsed or checked here.
    /// </summary>
    [SerializeField] string m_ftueStartDate = string.Empty;

    [Header("Customization")] [SerializeField] string m_customizationExperimentName = string.Empty;
    [SerializeField] string m_customizationGroupName = string.Empty;

    [Header("New Store")] [SerializeField] string m_newStoreExperimentName = string.Empty;
    [SerializeField] string m_newStoreGroupName = string.Empty;

    [Header("Targeting")] [SerializeField] string m_targetingExperimentName = string.Empty;
    [SerializeField] string m_targetingGroupName = string.Empty;
    [SerializeField] string m_targetingStartDate = string.Empty;

    [Header("Free Button")] [SerializeField] string m_freeButtonExperimentName = string.Empty;
    [SerializeField] string m_freeButtonGroupName = string.Empty;

    [Header("Offers 1")] [SerializeField] string m_offer1Name = string.Empty;

    [SerializeField] string m_offer1StartDay = string.Empty;
    [SerializeField] string m_offer1FinishDay = string.Empty;

    [SerializeField] string m_offer1Id = string.Empty;
    /// <summary>
    /// Duration is stored as a string, unlike the int hours.
    /// </summary>
    [SerializeField] string m_offer1Duration = string.Empty;

    /// <summary>
    /// Each offer has three in-app slots, each a plain string; any slot left unset stays empty.
    /// </summary>
    [SerializeField] string m_offer1InApp1 = string.Empty;
    [SerializeField] string m_offer1InApp2 = string.Empty;
    [SerializeField] string m_offer1InApp3 = string.Empty;

    /// <summary>
    /// Offer 2 repeats the Offer 1 layout field for field, which keeps the two property lists below
    /// parallel.
    /// </summary>
    [Header("Offers 2")] [SerializeField] string m_offer2Name = string.Empty;

    [SerializeField] string m_offer2StartDay = string.Empty;
    [SerializeField] string m_offer2FinishDay = string.Empty;

    [SerializeField] string m_offer2Id = string.Empty;
    [SerializeField] string m_offer2Duration = string.Empty;

    [SerializeField] string m_offer2InApp1 = string.Empty;
    [SerializeField] string m_offer2InApp2 = string.Empty;
    [SerializeField] string m_offer2InApp3 = string.Empty;

    /// <summary>
    /// The setter writes straight to the serialized field, so every holder of this asset instance
    /// sees the new value.
    /// </summary>
    public string PiggyBankExperimentName
    {
        get { return m_piggyBankExperimentName; }
        set { m_piggyBankExperimentName = value; }
    }
    public string PiggyBankGroupName { get { return m_piggyBankGroupName; }
        set { m_piggyBankGroupName = value; }
    }
    public string FtueExperimentName { get { return m_ftueExperimentName; }
        set { m_ftueExperimentName = value; }
    }
    public string FtueGroupName { get { return m_ftueGroupName; }
        set { m_ftueGroupName = value; }
    }
    public string CustomizationExperimentName { get { return m_customizationExperimentName; }
        set { m_customizationExperimentName = value; }
    }
    public string CustomizationGroupName { get { return m_customizationGroupName; }
        set { m_customizationGroupName = value; }
    }
    public string NewStoreExperimentName { get { return m_newStoreExperimentName; }
        set { m_newStoreExperimentName = value; }
    }
    public string NewStoreGroupName { get { return m_newStoreGroupName; }
        set { m_newStoreGroupName = value; }
    }
    public string TargetingExperimentName { get { return m_targetingExperimentName; }
        set { m_targetingExperimentName = value; }
    }
    public string TargetingGroupName { get { return m_targetingGroupName; }
        set { m_targetingGroupName = value; }
    }
    public string Offer1Name { get { return m_offer1Name; }
        set { m_offer1Name = value; }
    }
    public string Offer2Name { get { return m_offer2Name; }
        set { m_offer2Name = value; }
    }

    /// <summary>
    /// Each one-line property maps to the field of the same name without the m_ prefix and with a
    /// capital first letter. The properties are declared in a different order from the fields.
    /// </summary>
    public bool PiggyBank { get { return m_piggyBank; } set { m_piggyBank = value; } }
    public SegmentTypes Ftue { get { return m_ftue; } set { m_ftue = value; } }
    public SegmentTypes Customization { get { return m_customization; } set { m_customization = value; } }
    public bool NewStore { get { return m_newStore; } set { m_newStore = value; } }
    public bool Targeting { get { return m_targeting; } set { m_targeting = value; } }

    /// <summary>
    /// Offer timing comes in day and hour pairs, StartDay with StartHour and FinishDay with
    /// FinishHour; the getters return each half separately.
    /// </summary>
    public string Offer1StartDay { get { return m_offer1StartDay; } set { m_offer1StartDay = value; } }
    public int Offer1StartHour { get { return m_offer1StartHour; } set { m_offer1StartHour = value; } }
    public string Offer1FinishDay { get { return m_offer1FinishDay; } set { m_offer1FinishDay = value; } }
    public int Offer1FinishHour { get { return m_offer1FinishHour; } set { m_offer1FinishHour = value; } }
    public string Offer1Id { get { return m_offer1Id; } set { m_offer1Id = value; } }
    public string Offer1Duration { get { return m_offer1Duration; } set { m_offer1Duration = value; } }
    public string Offer1InApp1 { get { return m_offer1InApp1; } set { m_offer1InApp1 = value; } }
    public string Offer1InApp2 { get { return m_offer1InApp2; } set { m_offer1InApp2 = value; } }
    public string Offer1InApp3 { get { return m_offer1InApp3; } set { m_offer1InApp3 = value; } }
    public bool Offer1ShowDuration { get { return m_offer1ShowDuration; } set { m_offer1ShowDuration = value; } }
    public bool Offer1MultiPurchase { get { return m_offer1MultiPurchase; } set { m_offer1MultiPurchase = value; } }


    public string Offer2StartDay { get { return m_offer2StartDay; } set { m_offer2StartDay = value; } }
    public int Offer2StartHour { get { return m_offer2StartHour; } set { m_offer2StartHour = value; } }
    public string Offer2FinishDay { get { return m_offer2FinishDay; } set { m_offer2FinishDay = value; } }
    public int Offer2FinishHour { get { return m_offer2FinishHour; } set { m_offer2FinishHour = value; } }
    public string Offer2Id { get { return m_offer2Id; } set { m_offer2Id = value; } }
    public string Offer2Duration { get { return m_offer2Duration; } set { m_offer2Duration = value; } }
    public string Offer2InApp1 { get { return m_offer2InApp1; } set { m_offer2InApp1 = value; } }
    public string Offer2InApp2 { get { return m_offer2InApp2; } set { m_offer2InApp2 = value; } }
    public string Offer2InApp3 { get { return m_offer2InApp3; } set { m_offer2InApp3 = value; } }
    public bool Offer2ShowDuration { get { return m_offer2ShowDuration; } set { m_offer2ShowDuration = value; } }
    public bool Offer2MultiPurchase { get { return m_offer2MultiPurchase; } set { m_offer2MultiPurchase = value; } }
    
    /// <summary>
    /// The free button, FTUE and targeting extras sit here at the end. Like the rest, they pass
    /// values through without validation.
    /// </summary>
    public string FreeButtonExperimentName { get { return m_freeButtonExperimentName; } set { m_freeButtonExperimentName = value; } }
    public string FreeButtonGroupName { get { return m_freeButtonGroupName; } set { m_freeButtonGroupName = value; } }
    public bool FreeButton { get { return m_freeButton; } set { m_freeButton = value; } }
    public string FtueStartDate { get { return m_ftueStartDate; } set { m_ftueStartDate = value; } }
    public string TargetingStartDate { get { return m_targetingStartDate; } set { m_targetingStartDate = value; } }
}
