/*
 * A single rotation axis for root motion extraction, or None.
 */
namespace ZENVORIA.Animation.StateMachine
{
    public enum RootMotionRotExtractionType
    {
        None,
        X,
        Y,
        Z
    }
}
