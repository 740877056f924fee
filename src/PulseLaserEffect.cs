/// <summary>
/// Laser effect differing only in precaching one impact.
/// </summary>
public class PulseLaserEffect : LaserEffect
{
	protected override int ImpactPrecacheCount => 1;
}
