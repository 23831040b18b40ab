using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the default Inspect attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample35_ToString : MonoBehaviour
{
    [Inspect]
    public Nested[] collection;

    [System.Serializable]
    public class Nested
    {
        [Inspect]
        public string name;

        /// <summary>
        /// Returns name unchanged, so an unset name yields null.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
