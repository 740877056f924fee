/*
 * Declares loading addendum data from file text, with a logger passed in.
 */
using ZENVORIA.Logging;

namespace BattleTech.ModSupport {
    public interface IDataAddendum {
        void LoadDataAddendum(string fileData, ILog logger);
    }
}
