using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE: Class used in Components examples
// DOCUMENTATION: http://www.advancedinspector.com/documentation.html
//
// This code was written and tested with version 2.0.15
// You can read through the comments for additional information which
// is not present in the documentation.
//
// Check out the examples folder for more complex scripts and examples
// of how to write extension for the plugin.

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public abstract class AIExample_BaseClass : ComponentMonoBehaviour
{
    /// <summary>
    /// Abstract, so it is never added directly; derived classes inherit myFloat and show it beside
    /// their own fields.
    /// </summary>
    [Inspect]
    public float myFloat;
}
