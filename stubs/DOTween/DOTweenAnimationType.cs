// Stand-in for the tweening plug-in's DG.Tweening.Core.DOTweenAnimationType: the kinds of tween a DOTweenAnimation component makes.
namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        None, Move, LocalMove, Rotate, LocalRotate, Scale, Color, Fade, Text, PunchPosition, PunchRotation, PunchScale,
        ShakePosition, ShakeRotation, ShakeScale, CameraAspect, CameraBackgroundColor, CameraFieldOfView,
        CameraOrthoSize, CameraPixelRect, CameraRect, UIWidthHeight
    }
}
