/// <summary>
/// The flags enum that the inspector examples show as a list, a mask and checkboxes.
/// </summary>
[System.Flags]
public enum MyEnum
{
    None = 0,
    First = 1,
    Second = 2,
    Third = 4,
}
