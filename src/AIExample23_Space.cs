using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Spacing Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample23_Space : MonoBehaviour
{
    /// <summary>
    /// The property below wraps myField, so both items edit the same float.
    /// </summary>
    [Inspect, Spacing(Before = 10)]
    public float myField;

    [Inspect, Spacing(After = 10)]
    public float MyProperty
    {
        get
        {
            return myField;
        }
        set
        {
            myField = value;
        }
    }
}
