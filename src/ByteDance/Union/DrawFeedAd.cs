/*
 * Adds one call to FeedAd, setting on the inherited Java ad object whether video play can be
 * interrupted.
 */
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// 短视频广告，信息流广告样式，支持自动播放，满足条件自动下滑（具体条件可联系相关商务、运营人员）
    /// </summary>
    public sealed class DrawFeedAd : FeedAd
    {
        internal DrawFeedAd(AndroidJavaObject ad) : base(ad)
        {
        }

        public void SetCanInterruptVideoPlay(bool support)
        {
            ad.Call("setCanInterruptVideoPlay", support);
        }
    }
}
