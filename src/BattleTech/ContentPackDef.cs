namespace BattleTech
{
    public class ContentPackDef { }
}
