namespace BattleTech
{
    public class InclineLinkData { }
}
