namespace BattleTech
{
    public class EffectTargetingData { }
}
