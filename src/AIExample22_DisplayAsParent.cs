using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the DisplayAsParent Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample22_DisplayAsParent : MonoBehaviour
{
    /// <summary>
    /// SubObject is Serializable, so its field is saved with the scene; the initializer keeps this
    /// field non-null.
    /// </summary>
    [Inspect, DisplayAsParent]
    public SubObject myObject = new SubObject();

    [System.Serializable, AdvancedInspector]
    public class SubObject
    {
        [Inspect]
        public float myField;
    }
}
