using UnityEngine;

namespace BattleTech.Rendering.MechAnimation
{
    /// <summary>
    /// Jump-jet take-off effects of a mech. The meshes that belong to the effect are told apart from
    /// the rest of the model by these name fragments (read by CustomUnits.JumpJetHelper).
    /// </summary>
    public class TakeOffVFXController : MonoBehaviour
    {
        private static readonly string[] m_fxMeshKeywords = { "_fx", "jumpjet", "thruster" };
    }
}
