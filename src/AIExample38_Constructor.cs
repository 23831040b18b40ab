using UnityEngine;
using System;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the Constructor Attribute

// ADVANCED INSPECTOR USERS
public class AIExample38_Constructor : MonoBehaviour
{
    /// <summary>
    /// Must match InvokeConstructor below; nothing else references that method.
    /// </summary>
    [Inspect, Constructor("InvokeConstructor")]
    public CustomConstructor[] constructors;

    public CustomConstructor InvokeConstructor()
    {
        return new CustomConstructor("This was added in a constructor");
    }

    [Serializable]
    public class CustomConstructor
    {
        [Inspect]
        public string value;

        /// <summary>
        /// Without a parameterless constructor, every instance needs this text.
        /// </summary>
        public CustomConstructor(string text)
        {
            value = text;
        }
    }
}
