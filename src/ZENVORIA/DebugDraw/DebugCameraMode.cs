/*
 * Two debug camera modes, SKYROTATE and SKYLOCK.
 */
namespace ZENVORIA.DebugDraw
{
	public enum DebugCameraMode
    {
        SKYROTATE,
        SKYLOCK
    }
}
