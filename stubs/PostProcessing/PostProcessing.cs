// Stand-in for the engine's post-processing stack v1 (UnityEngine.PostProcessing): settings kept, nothing drawn.
namespace UnityEngine.PostProcessing
{
    /// <summary>A post-processing profile asset.</summary>
    public class PostProcessingProfile : ScriptableObject { }

    /// <summary>The camera component of the stack: holds its profile and switches; draws nothing.</summary>
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;

        public bool isSim;
        public bool useHalfVFX;
        public bool useSSR;
        public bool useScreenSpaceShadows;
        public bool useAmbientOcclusion;
        public bool useMotionBlur;
        public bool useAntiAliasing;

        /// <summary>Depth-of-field focus target and how much of the effect is faded in (0..1).</summary>
        public Transform dofTarget;
        public float dofFade;

        /// <summary>Effects that accumulate over frames (temporal AA, motion blur) start afresh; there are none here.</summary>
        public void ResetTemporalEffects() { }
    }
}
