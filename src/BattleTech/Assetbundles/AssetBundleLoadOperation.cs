/*
 * Base for asset bundle operations, holding the bundle, its name, persistence flag, tracker and
 * error text, and exposing Update through IEnumerator so MoveNext steps the operation, as a Unity
 * coroutine does.
 */
using System.Collections;

namespace BattleTech.Assetbundles
{
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        protected LoadOperationComplete operationCompleteCallback;

        public string AssetBundleName { get; protected set; }

        public UnityEngine.AssetBundle AssetBundle { get; protected set; }

        public bool IsPersistent { get; protected set; }

        internal AssetBundleTracker Tracker { get; set; }

        public object Current { get { return null; } }

        public string Error { get; protected set; }

        public bool IsError { get { return !string.IsNullOrEmpty(this.Error); } }

        public abstract bool Update();

        public bool MoveNext()
        {
            return Update();
        }

        public void Reset()
        {
        }
    }
}
