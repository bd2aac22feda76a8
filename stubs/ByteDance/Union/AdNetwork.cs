// Stand-in for the ad network's SDK (namespace ByteDance.Union): the types that src/ByteDance/Union
// and the game's ad manager (Example) use. No network: a load hands back an ad at once, and showing
// an ad prints one line and calls its listener back.
using System;
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdOrientation { Vertical, Horizontal }

    public enum AdSlotType { Banner, InteractionAd, Splash, CachedSplash, Feed, RewardVideo, FullScreenVideo, DrawFeed }

    public interface IDislikeInteractionListener
    {
        void OnSelected(int position, string value);
        void OnCancel();
    }

    public interface IFullScreenVideoAdInteractionListener { }

    public interface IAppDownloadListener { }

    /// <summary>Runs a task for the game: the stand-in's callbacks already come on the game's thread.</summary>
    public static class UnityDispatcher
    {
        public static void PostTask(Action task) => task();
    }

    public class FeedAd
    {
        internal readonly AndroidJavaObject ad;
        internal FeedAd(AndroidJavaObject ad) { this.ad = ad; }
    }

    public sealed class AdSlot
    {
        public string CodeId;
        public int RewardAmount;
        public AdOrientation Orientation;
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        void OnExpressAdLoad(ExpressAd ad);
    }

    public interface IRewardAdInteractionListener
    {
        void OnRewardVerify(bool rewardVerify, int rewardAmount);
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();
    }

    public sealed class AdNative
    {
        public void LoadExpressRewardAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            if (Load(slot, AdSlotType.RewardVideo)) listener.OnExpressRewardVideoAdLoad(new ExpressRewardVideoAd(slot));
            else listener.OnError(40006, "no code id");
        }

        public void LoadExpressInterstitialAd(AdSlot slot, IExpressAdListener listener)
        {
            if (Load(slot, AdSlotType.InteractionAd)) listener.OnExpressAdLoad(new ExpressAd(slot));
            else listener.OnError(40006, "no code id");
        }

        static bool Load(AdSlot slot, AdSlotType type)
        {
            Console.WriteLine($"ad: load {type} slot {slot.CodeId} (type {type.ToAndroid()}, orientation {slot.Orientation.ToAndroid()})");
            return !string.IsNullOrEmpty(slot.CodeId);
        }
    }

    public sealed class ExpressRewardVideoAd
    {
        readonly AdSlot slot;
        IRewardAdInteractionListener listener;
        internal ExpressRewardVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => this.listener = listener;

        /// <summary>The player watches it to the end: the reward of the slot's amount is verified.</summary>
        public void ShowRewardVideoAd()
        {
            Console.WriteLine($"ad: reward video shown, slot {slot.CodeId}");
            listener?.OnRewardVerify(true, slot.RewardAmount);
        }
    }

    public sealed class ExpressAd
    {
        readonly AdSlot slot;
        internal ExpressAd(AdSlot slot) { this.slot = slot; }

        public void ShowExpressAd() => Console.WriteLine($"ad: interstitial shown, slot {slot.CodeId}");
    }
}
