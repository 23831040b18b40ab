using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the DisplayAsParent Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample22_DisplayAsParent : MonoBehaviour
{
    /// <summary>
    /// SubObject is not marked Serializable, so the initializer keeps this field non-null.
    /// </summary>
    [Inspect, DisplayAsParent]
    public SubObject myObject = new SubObject();

    [AdvancedInspector]
    public class SubObject
    {
        [Inspect]
        public float myField;
    }
}
