// Stand-in for the designer scripting engine's isogame.ShadowrunSerializer: reads and writes its data classes as protocol buffers.
using System;
using System.IO;
using ProtoBuf.Meta;

namespace isogame
{
    public class ShadowrunSerializer
    {
        public object Deserialize(Stream source, object value, Type type)
        {
            return RuntimeTypeModel.Default.Deserialize(type, source, value);
        }

        public void Serialize(Stream destination, object value)
        {
            RuntimeTypeModel.Default.Serialize(destination, value);
        }
    }
}
