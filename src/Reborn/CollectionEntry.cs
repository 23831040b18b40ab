using System;

namespace Reborn
{
    /// <summary>
    /// An entry of a server data collection, read into the game's own type.
    /// </summary>
    [Serializable]
    public class CollectionEntry
    {
        public string id;
    }
}
