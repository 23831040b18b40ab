using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the default Inspect attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample2_Inspect : MonoBehaviour
{
    /// <summary>
    /// The field, property and method all act on myField.
    /// </summary>
    [Inspect] public float myField;

    [Inspect] public float MyProperty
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
    /// Adds 1 on each call, e.g. 2.5 becomes 3.5.
    /// </summary>
    [Inspect] public void MyMethod()
    {
        myField++;
    }
}
