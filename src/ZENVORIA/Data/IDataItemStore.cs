/*
 * Object store with keys; the in modifier makes K contravariant.
 */
namespace ZENVORIA.Data
{
    public interface IDataItemStore<in K>
    {
        object GetObject(K id);

        bool Exists(K id);

        void Clear();
    }
}
