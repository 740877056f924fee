namespace ZENVORIA.Data
{
    /// <summary>
    /// A store of items of type T, looked up by id K.
    /// </summary>
    public interface IDataItemStore<K, T>
    {
        bool Exists(K id);

        T Get(K id);

        bool TryGet(K id, out T t);
    }
}
