using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Dynamic attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample39_DynamicStatic : MonoBehaviour
{
    /// <summary>
    /// Takes a static member path string rather than a method on this class.
    /// </summary>
    [Inspect("StaticDynamicExample.Inspect")]
    public bool myVariable;

    public bool displayItem = true;

    /// <summary>
    /// The Help condition is also a member path string.
    /// </summary>
    [Inspect]
    [Help("HelpAttribute.IsValueNull", HelpType.Error, "Should not be null!")]
    public Camera nullField;

    [Inspect]
    public void PressMe()
    {
        displayItem = !displayItem;
    }
}
