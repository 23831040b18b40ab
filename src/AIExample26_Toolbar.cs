using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Toolbar Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample26_Toolbar : MonoBehaviour
{
    /// <summary>
    /// Both members pass the toolbar name "MyToolbar"; the two strings must match.
    /// </summary>
    [Inspect, Toolbar("MyToolbar", Style = "Toolbar"), Style("ToolbarTextField")]
    public float myField;

    [Inspect(1), Toolbar("MyToolbar", Flexible = true), Style("ToolbarButton", Label = false)]
    public void MyMethod()
    {
        myField++;
    }
}
