using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Background Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample14_Background : MonoBehaviour
{
    /// <summary>
    /// Background(1, 0.5f, 0) passes fixed color components; the next field uses a method instead.
    /// </summary>
    [Inspect, Background(1, 0.5f, 0)]
    public ExpandableClass myObject;

    /// <summary>
    /// This string must stay equal to the name of GetBackgroundColor below.
    /// </summary>
    [Inspect, Background("GetBackgroundColor")]
    public float[] myArray;

    [Inspect]
    public Color color;

    /// <summary>
    /// Private and never called here; the string above is its only reference.
    /// </summary>
    private Color GetBackgroundColor()
    {
        return color;
    }

    [AdvancedInspector]
    [System.Serializable]
    public class ExpandableClass
    {
        [Inspect]
        public float myField;
    }

}
