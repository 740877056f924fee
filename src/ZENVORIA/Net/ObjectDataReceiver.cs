/*
 * Reads incoming object data from a SerializationStream.
 */
using ZENVORIA.Util;

namespace ZENVORIA.Net {
    public interface ObjectDataReceiver {
        void Receive(SerializationStream stream);
    }
}
