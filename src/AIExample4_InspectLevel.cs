using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Inspect Attribute inspector levels

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample4_InspectLevel : MonoBehaviour
{
    /// <summary>
    /// Each field uses a different InspectorLevel: Main, Advanced, then Debug.
    /// </summary>
    [Inspect(InspectorLevel.Main)] public bool basicVariable;
    [Inspect(InspectorLevel.Advanced)] public bool advancedVariable;
    [Inspect(InspectorLevel.Debug)] public bool debugVariable;
}
