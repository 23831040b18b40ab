using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the DontAllowSceneObject Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample15_DontAllowSceneObject : MonoBehaviour
{
    /// <summary>
    /// Only this field carries DontAllowSceneObject, so it contrasts with mySceneObject below.
    /// </summary>
    [Inspect, DontAllowSceneObject]
    public GameObject myProjectObject;

    [Inspect]
    public GameObject mySceneObject;
}
