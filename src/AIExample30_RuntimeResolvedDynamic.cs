using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the RuntimeResolve Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample30_RuntimeResolvedDynamic : MonoBehaviour
{
    [Inspect]
    public Material mat;

    /// <summary>
    /// Typed as UnityEngine.Object so Unity serializes it; the object-typed property wraps it.
    /// </summary>
    [SerializeField]
    Object myField;

    [Inspect]
    [RuntimeResolve("GetResolvedType")]
    public object MyProperty
    {
        get
        {
            return myField;
        }
        set
        {
            // The as cast stores null for values that are not UnityEngine.Object.
            myField = value as Object;
        }
    }

    /// <summary>
    /// Always Material; named only by the string above.
    /// </summary>
    System.Type GetResolvedType()
    {
        return typeof(Material);
    }
}
