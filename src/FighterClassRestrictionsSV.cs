using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A limit that a live event's fixed matches put on a gladiator class: the most gladiators of that
/// class a team may take into them (0 bars the class). Classes without a limit are free.
/// </summary>
[Serializable]
public class FighterClassRestrictionsSV
{
    public FighterTypes fighterClass;
    public int maxFighters;

    /// <summary>
    /// Whether a team of these classes keeps to every limit.
    /// </summary>
    public static bool Allows(FighterClassRestrictionsSV[] _restrictions, IEnumerable<FighterTypes> _team)
    {
        if (_restrictions == null)
        {
            return true;
        }
        return _restrictions.All(r => _team.Count(t => t == r.fighterClass) <= r.maxFighters);
    }
}
