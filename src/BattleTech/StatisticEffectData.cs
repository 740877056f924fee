namespace BattleTech
{
    public class StatisticEffectData { }
}
