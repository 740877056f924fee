/*
 * Defines an exception type that adds no members of its own, only forwarding each of the four
 * standard constructors to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ZENVORIA.Collections
{
  public class DictionaryStoreException : Exception
  {
    public DictionaryStoreException()
    {
    }

    public DictionaryStoreException(string message) : base(message)
    {
    }

    public DictionaryStoreException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Rebuilds the exception from serialized data through the base serialization constructor.
    /// </summary>
    protected DictionaryStoreException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
