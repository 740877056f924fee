namespace BattleTech.Data
{
    public class LoadRequest { }
}
