// Stand-in for UnityEngine.HideFlags (Unity engine): kept on the object; there is no editor or scene
// file to hide it from.
namespace UnityEngine
{
    [System.Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }
}
