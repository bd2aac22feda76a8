/*
 * Java proxy that implements the callback interface named in its constructor. It relays each Java
 * call to a C# IDislikeInteractionListener by posting the call through UnityDispatcher instead of
 * invoking it directly.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace ByteDance.Union
{
    // DislikeInteractionCallback.java
    internal sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        private readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base(
            "com.bytedance.sdk.openadsdk.TTAdDislike$DislikeInteractionCallback") {
            this.listener = listener;
        }

        /// <summary>
        /// The lowercase names must match the Java interface methods, because AndroidJavaProxy
        /// dispatches by name; the attribute only silences the naming warning.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public void onSelected(int position, string value) {
            // position and value are captured by the lambda and passed unchanged when the posted
            // task runs.
            UnityDispatcher.PostTask(() => listener.OnSelected(position, value));
        }
        
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public void onCancel() {
            UnityDispatcher.PostTask(() => listener.OnCancel());
        }
    }
}
