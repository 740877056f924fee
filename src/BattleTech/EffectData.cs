namespace BattleTech
{
    public class EffectData { }
}
