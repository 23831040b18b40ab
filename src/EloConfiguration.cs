using System;

/// <summary>
/// A live event's rating settings, read with the event's definition.
/// </summary>
[Serializable]
public class EloConfiguration
{
}
