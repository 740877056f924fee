/*
 * Holds a build revision string and a fixed data hash string as mutable public static fields.
 */
namespace BattleTech.Data
{
    public static class MPDataHash
    {
        public static string buildRevision = "1.0";
        public static string mpDataHash = "pXyIQ60pQd4e1pXd7bq/dNhanZMRdWROAavl/DLjN0g=";
    }
}
