/*
 * Wraps a Java ad object and forwards dislike calls to it through Unity's Java bridge. A C#
 * listener is wrapped in a Java proxy before it is passed across.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog() {
            ad.Call("showDislikeDialog");
        }

        /// <summary>
        /// 应用在这个接口上调用hide接口，没有效果。
        /// 需要在回调方法中隐藏广告，
        /// 或者通过ShowDislikeDialog的方式
        /// </summary>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener) {
            var callback = new DislikeInteractionCallback(listener);
            // The proxy, not the listener itself, goes to Java, and the proxy hands each callback
            // to UnityDispatcher.PostTask.
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
