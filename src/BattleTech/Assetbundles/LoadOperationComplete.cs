/*
 * Non-generic callback that takes an AssetBundleDownloadOperation and returns nothing.
 */
namespace BattleTech.Assetbundles
{
    public delegate void LoadOperationComplete(AssetBundleDownloadOperation operation);
}
