/*
 * Fetches an asset bundle from a URL with UnityWebRequest and a DownloadHandlerAssetBundle, which
 * receives the bundle directly, and hands the result to the base class's state machine.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace BattleTech.Assetbundles
{
    public class AssetBundleWebRequestOperation : AssetBundleDownloadOperation
    {
        private string url;

        private UnityWebRequest webRequest;
        private DownloadHandlerAssetBundle downloadHandler;
        private AsyncOperation op;
        
        public AssetBundleWebRequestOperation(string url, string assetBundleName, bool persistent, LoadOperationComplete operationComplete, uint version = 0, uint crc = 0)
            : base(assetBundleName, persistent, operationComplete)
        {
            this.url = url;
            // The crc argument is passed to the handler for checking the downloaded bundle.
            downloadHandler = new DownloadHandlerAssetBundle(url, crc);
            webRequest = new UnityWebRequest(url, "GET", downloadHandler, null);
            op = webRequest.Send();
        }

        public override string GetSourceURL()
        {
            return url;
        }

        protected override bool DownloadComplete
        {
            get
            {
                // Completion needs both the async operation and the request to report done and the
                // handler to still be present; once FinishDownload clears the handler and request,
                // this stays false.
                return op != null && op.isDone && webRequest != null && webRequest.isDone && downloadHandler != null;
            }
        }

        protected override void FinishDownload()
        {
            Error = webRequest.error;
            // Only network errors stop here; for other failures the request's error text stays in
            // Error while the handler's bundle is still read, and a null bundle replaces that text
            // with the invalid-bundle message.
            if (webRequest.isNetworkError)
            {
                return;
            }

            var bundle = downloadHandler.assetBundle;
            if (bundle == null)
            {
                Error = string.Format("{0} is not a valid asset bundle.", AssetBundleName);
            }
            else
            {
                AssetBundle = bundle;
            }

            // With this flag set, Dispose releases the handler along with the request.
            webRequest.disposeDownloadHandlerOnDispose = true;
            webRequest.Dispose();
            webRequest = null;
            downloadHandler = null;
        }
    }
}
