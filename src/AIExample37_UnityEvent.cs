using UnityEngine;
using UnityEngine.Events;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the default Inspect attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample37_UnityEvent : MonoBehaviour
{
    /// <summary>
    /// Unity serializes UnityEvent, so listeners set on it stay with the component.
    /// </summary>
    [Inspect] public UnityEvent testEvent;
}
