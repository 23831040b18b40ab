using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the CreateDerived Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample27_CreateDerived : MonoBehaviour
{
    /// <summary>
    /// The base type is abstract, so every element is a derived type.
    /// </summary>
    [Inspect, CreateDerived]
    public AIExample_BaseClass[] myField;
}
