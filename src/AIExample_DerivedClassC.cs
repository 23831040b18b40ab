using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE: Class used in Components examples
// DOCUMENTATION: http://www.advancedinspector.com/documentation.html
//
// This code was written and tested with version 2.0.15
// You can read through the comments for additional information which
// is not present in the documentation.
//
// Check out the examples folder for more complex scripts and examples
// of how to write extension for the plugin.

// ADVANCED INSPECTOR USERS
public class AIExample_DerivedClassC : AIExample_BaseClass
{
    /// <summary>
    /// Adds one field to the inherited myFloat; unlike the base, this class carries no
    /// [AdvancedInspector] itself.
    /// </summary>
    [Inspect]
    public string myDerivedStringC;
}
