/*
 * Generic callback that takes one asset of type T and returns nothing.
 */
namespace BattleTech.Assetbundles
{
    public delegate void AssetLoadOperationComplete<T>(T asset);
}
