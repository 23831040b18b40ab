using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the dynamic Inspect attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample3_InspectDynamic : MonoBehaviour
{
    /// <summary>
    /// Must match the private InspectItem below, which only this string references.
    /// </summary>
    [Inspect("InspectItem")]
    public bool myVariable;

    private bool displayItem = true;

    private bool InspectItem()
    {
        return displayItem;
    }

    [Inspect]
    public void PressMe()
    {
        // Each press flips the value InspectItem returns.
        displayItem = !displayItem;
    }
}
