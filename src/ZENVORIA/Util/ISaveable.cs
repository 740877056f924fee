/*
 * Saveable object: it reports its size and whether to save, writes to and reads from a stream, and
 * is told through LoadComplete.
 */
using System.Runtime.CompilerServices;

namespace ZENVORIA.Util
{
    public interface ISaveable
    {
        int Size();

        bool ShouldSave();

        void Save(SerializationStream stream);

        void Load(SerializationStream stream);

		void LoadComplete();
    }
}
