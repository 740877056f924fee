/*
 * Loads an asset bundle asynchronously from a local file path and presents the pending request to
 * the base class's state machine as its download step.
 */
using UnityEngine;

namespace BattleTech.Assetbundles
{
    public class AssetBundleIORequestOperation : AssetBundleDownloadOperation
    {
        private AssetBundleCreateRequest loadRequest;
        private string path;

        public AssetBundleIORequestOperation(string path, string assetBundleName, bool persistent, LoadOperationComplete operationComplete, uint version = 0, uint crc = 0)
            : base(assetBundleName, persistent, operationComplete)
        {
            this.path = path;
            // Loading starts in the constructor, so the first Update can already poll it.
            loadRequest = AssetBundle.LoadFromFileAsync(path);
        }

        public override string GetSourceURL()
        {
            return path;
        }

        protected override bool DownloadComplete
        {
            get { return loadRequest != null && loadRequest.isDone; }
        }

        protected override void FinishDownload()
        {
            if (!loadRequest.isDone)
            {
                return;
            }

            var bundle = loadRequest.assetBundle;
            if (bundle == null)
            {
                Error = string.Format("{0} is not a valid asset bundle.", AssetBundleName);
            }
            else
            {
                AssetBundle = bundle;
            }

            // Clearing the request makes DownloadComplete false from here on; a null bundle leaves
            // AssetBundle unset and records a message in Error instead.
            loadRequest = null;
        }

    }
}
