using UnityEngine;

// ADVANCED INSPECTOR EXAMPLE:
// How to use the TextField Attribute

// ADVANCED INSPECTOR USERS
[AdvancedInspector]
public class AIExample18_TextField : MonoBehaviour
{
    /// <summary>
    /// One string field for each TextFieldType used: TextArea, File, Directory, Password and Tag.
    /// </summary>
    [Inspect, TextField(TextFieldType.TextArea)]
    public string myArea;

    [Inspect, TextField(TextFieldType.File)]
    public string myFile;

    [Inspect, TextField(TextFieldType.Directory)]
    public string myFolder;

    [Inspect, TextField(TextFieldType.Password)]
    public string myPassword;

    [Inspect, TextField(TextFieldType.Tag)]
    public string myTag;
}
