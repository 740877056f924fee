namespace BattleTech
{
    public class EffectDurationData { }
}
