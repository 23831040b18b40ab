using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Help Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample16_Help : MonoBehaviour
{
    /// <summary>
    /// Uses the default position; the second field passes HelpPosition.BeforeItem.
    /// </summary>
    [Inspect, Help(HelpType.Info, "This is an help box")]
    public float myFirstField;

    /// <summary>
    /// The position argument sits between type and message.
    /// </summary>
    [Inspect, Help(HelpType.Warning, HelpPosition.BeforeItem, "This box appear before the item.")]
    public float mySecondField;
}
