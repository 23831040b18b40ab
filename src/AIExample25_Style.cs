using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Style Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample25_Style : MonoBehaviour
{
    /// <summary>
    /// Style names are plain strings, so the compiler never checks them.
    /// </summary>
    [Inspect, Style("ToolbarTextField")]
    public float myField;

    [Inspect, Style("ToolbarButton")]
    public void MyMethod()
    {
        myField++;
    }
}
