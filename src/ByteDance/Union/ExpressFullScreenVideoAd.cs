namespace ByteDance.Union
{
    /// <summary>
    /// 全屏视频广告，不推荐使用
    /// </summary>
    public sealed class ExpressFullScreenVideoAd
    {
        /// <summary>
        /// 释放广告对象所有资源
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// 设置视频广告页面与用户的交互
        /// </summary>
        /// <param name="listener">交互监听器 <see cref="IFullScreenVideoAdInteractionListener"/></param>
        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener)
        {
        }

        /// <summary>
        /// 设置下载监听
        /// </summary>
        /// <param name="listener">下载监听器 <see cref="IAppDownloadListener"/></param>
        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }

        /// <summary>
        /// 获取全屏广告交互类型
        /// </summary>
        /// <returns>交互类型 <see cref="AdInteractionType"/></returns>
        public int GetInteractionType()
        {
            // Every member of this class has an empty body: the setters and ShowFullScreenVideoAd
            // return immediately, and this always returns 0.
            return 0;
        }

        /// <summary>
        /// 全屏视频广告显示
        /// </summary>
        public void ShowFullScreenVideoAd()
        {
        }

        /// <summary>
        /// 设置插屏广告是否展示下载进度条
        /// </summary>
        /// <param name="show">是否展示</param>
        public void SetShowDownLoadBar(bool show)
        {
        }
    }
}
