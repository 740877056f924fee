/*
 * Two wrap behaviours: clamp at the end forever, or loop.
 */
using System.Runtime.CompilerServices;

namespace ZENVORIA.Animation.StateMachine
{
    public enum MixamoWrapMode
    {
        ClampForever,
        Loop
    }
}
