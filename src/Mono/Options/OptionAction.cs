/*
 * Callback signature that takes a key and a value of caller-chosen generic types.
 */
namespace Mono.Options
{
    public delegate void OptionAction<TKey, TValue>(TKey key, TValue value);
}
