/*
 * Debug camera display sizes, from OFF through TINY and CORNER to FULL.
 */
namespace ZENVORIA.DebugDraw
{
	public enum DebugCameraSize
    {
        OFF,
        TINY,
        CORNER,
        FULL
    }
}
