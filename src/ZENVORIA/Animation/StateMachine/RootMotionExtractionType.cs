/*
 * Which position axes, single or combined, root motion extraction applies to; None turns it off.
 */
namespace ZENVORIA.Animation.StateMachine
{
    public enum RootMotionExtractionType
    {
        None,
        Z,
        X,
        Y,
        XY,
        YZ,
        XZ,
        XYZ
    }
}
