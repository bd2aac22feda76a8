/*
 * Extension method mapping each AdSlotType to the int code passed to Java. A switch throws
 * NotSupportedException for any value it does not list, so every new enum member needs its own
 * case here.
 */
using System;

namespace ByteDance.Union
{
    internal static class AdSlotTypeAndroid
    {
        public static int ToAndroid(this AdSlotType type)
        {
            switch (type)
            {
                case AdSlotType.Banner:
                    return 1;
                case AdSlotType.InteractionAd:
                    return 2;
                case AdSlotType.Splash:
                    return 3;
                case AdSlotType.CachedSplash:
                    return 4;
                case AdSlotType.Feed:
                    return 5;
                case AdSlotType.RewardVideo:
                    // The codes are not consecutive (Feed is 5, RewardVideo is 7), so don't derive
                    // them from enum order.
                    return 7;
                case AdSlotType.FullScreenVideo:
                    return 8;
                case AdSlotType.DrawFeed:
                    return 9;
                default:
                    throw new NotSupportedException(String.Format("Unknown AdSlotType: {0}", type));
            }
        }
    }
}
