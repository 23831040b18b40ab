using System;

/// <summary>
/// An offer as the server defines it.
/// </summary>
[Serializable]
public class OnlineOfferDefinition
{
}
