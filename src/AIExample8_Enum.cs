using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Enum Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample8_Enum : MonoBehaviour
{
    /// <summary>
    /// The same MyEnum three times; only the Enum arguments differ.
    /// </summary>
    [Inspect]
    public MyEnum normalEnum;

    [Inspect, Enum(true)]
    public MyEnum maskedEnum;

    [Inspect, Enum(EnumDisplay.Checkbox)]
    public MyEnum checkboxEnum;
}
