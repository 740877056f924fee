namespace BattleTech
{
    public class VisibilityCacheRecord { }
}
