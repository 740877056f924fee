namespace BattleTech.ModSupport
{
    public static class ModLoader { }
}
