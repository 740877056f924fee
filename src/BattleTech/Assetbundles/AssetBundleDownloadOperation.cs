/*
 * Drives an asset bundle load through the states Downloading, Unpacking, Finalizing and Done, one
 * Update call at a time, while subclasses supply how the raw bundle is fetched. Update polls
 * DownloadComplete and calls FinishDownload once. It then wraps the resulting AssetBundle in an
 * AssetBundleTracker, pumps the tracker until it reports ready, and finally fires the completion
 * callback and stops.
 */
namespace BattleTech.Assetbundles
{
    public abstract class AssetBundleDownloadOperation : AssetBundleLoadOperation
    {
        protected abstract bool DownloadComplete { get; }

        protected abstract void FinishDownload();

        public abstract string GetSourceURL();

        private enum State
        {
            Downloading,
            Unpacking,
            Finalizing,
            Done,
        }

        /// <summary>
        /// Starts at Downloading, the enum's default value, so a new operation begins polling the
        /// download with no extra setup.
        /// </summary>
        private State currentState;

        public override bool Update()
        {
            // The state checks are separate ifs, not else-ifs, so one call can pass through
            // several states: if the tracker is ready at once, the callback fires in the same call
            // that saw the download finish.
            if (currentState == State.Downloading && DownloadComplete)
            {
                FinishDownload();
                Tracker = new AssetBundleTracker(AssetBundle, IsPersistent);
                if (DebugBridge.EnableAssetbundleLoadAll)
                {
                    Tracker.PrepareForLoading();
                }
                else
                {
                    Tracker.ForceLoadFromBundle();
                }

                currentState = State.Unpacking;
            }

            if (currentState == State.Unpacking)
            {
                if (Tracker.ReadyForUse)
                {
                    currentState = State.Finalizing;
                }
                else
                {
                    Tracker.UpdateLoading();
                }
            }

            if (currentState == State.Finalizing)
            {
                if (operationCompleteCallback != null)
                    operationCompleteCallback(this);
                currentState = State.Done;
            }

            // True keeps the enumerator, and any coroutine stepping it, running; false comes only
            // after the callback has fired.
            return currentState != State.Done;
        }

        protected AssetBundleDownloadOperation(string assetBundleName, bool persistent, LoadOperationComplete operationComplete)
        {
            AssetBundleName = assetBundleName;
            operationCompleteCallback = operationComplete;
            IsPersistent = persistent;
        }
    }
}
