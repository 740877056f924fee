namespace BattleTech
{
    public class BackerUnlockDef { }
}
