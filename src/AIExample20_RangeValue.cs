using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the RangeValue Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample20_RangeValue : MonoBehaviour
{
    [Inspect, RangeValue(0, 10)]
    public float myField;

    /// <summary>
    /// Reads and writes myField, so both controls edit one value within 0 to 10.
    /// </summary>
    [Inspect, RangeValue(0, 10)]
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

    /// <summary>
    /// Range is Unity's own attribute, shown for comparison.
    /// </summary>
    [Inspect, Range(0, 10)]
    public float unityRange;
}
