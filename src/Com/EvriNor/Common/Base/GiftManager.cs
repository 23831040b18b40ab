using System;
using System.Collections.Generic;

namespace Com.EvriNor.Common.Base
{
    /// <summary>
    /// Turns gifts granted from outside the game (redeemed vouchers) into pending rewards that the
    /// player collects in the city.
    /// </summary>
    public class GiftManager
    {
        [Serializable]
        public class Gift
        {
            public string type;
            public string displayName;
            public int quantity;

            public Gift(string _type, string _displayName, int _quantity)
            {
                type = _type;
                displayName = _displayName;
                quantity = _quantity;
            }
        }

        private static readonly GiftManager instance = new GiftManager();

        public static GiftManager Instance { get { return instance; } }

        /// <summary>
        /// One pending gift reward per call, shown with the given description.
        /// </summary>
        public void RegisterGifts(string _description, Gift[] _gifts)
        {
            RewardsRegistry registry = new RewardsRegistry();
            registry.isAGift = true;
            registry.msg = _description;
            registry.gifts.AddRange(_gifts);
            registry.StoreInPendingRewards();
        }
    }
}
