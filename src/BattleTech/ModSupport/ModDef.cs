namespace BattleTech.ModSupport
{
    public class ModDef { }
}
