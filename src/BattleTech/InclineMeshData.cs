namespace BattleTech
{
    public class InclineMeshData { }
}
