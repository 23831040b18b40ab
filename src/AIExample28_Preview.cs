using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Preview Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample28_Preview : MonoBehaviour, IPreview
{
    [Inspect]
    public Object[] myPreviewList;

    /// <summary>
    /// Returns the myPreviewList array instance itself, not a copy.
    /// </summary>
    public Object[] Preview
    {
        get { return myPreviewList; }
    }
}
