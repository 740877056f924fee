/*
 * Fetches an asset bundle from a URL with Unity's WWW class and hands the loaded bundle to the
 * base class's state machine.
 */
using UnityEngine;

namespace BattleTech.Assetbundles
{
    public class AssetBundleWWWOperation : AssetBundleDownloadOperation
    {
        private string url;
        private WWW www;

        public AssetBundleWWWOperation(string url, string assetBundleName, bool persistent, LoadOperationComplete completeCallback, uint version = 0, uint crc = 0)
            : base(assetBundleName, persistent, completeCallback)
        {
            this.url = url;
            // The request starts as soon as the object is created.
            www = new WWW(url);
        }

        public override string GetSourceURL()
        {
            return url;
        }

        protected override bool DownloadComplete
        {
            get { return www != null && www.isDone; }
        }

        protected override void FinishDownload()
        {
            // A non-empty WWW error is kept in Error and ends this step early, leaving AssetBundle
            // unset; otherwise a missing bundle gets its own error message.
            Error = www.error;
            if (!string.IsNullOrEmpty(Error))
            {
                return;
            }

            var bundle = www.assetBundle;
            if ( bundle == null)
            {
                Error = string.Format("{0} is not a valid asset bundle.", AssetBundleName);
            }
            else
            {
                AssetBundle = bundle;
            }

            www.Dispose();
            www = null;
        }
    }
}
