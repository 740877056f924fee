namespace BattleTech
{
    public class ContentPackIndex { }
}
