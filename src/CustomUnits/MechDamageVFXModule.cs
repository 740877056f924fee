/*
 * Tracks the custom animators and particle systems that draw damage effects on one mech, and lets
 * the owner step, fade and clear them. Update must be called regularly: it advances every
 * animator, then removes and destroys each one whose Animator is disabled and which has no FX
 * meshes left. Reset destroys only the particle systems, not the animators. IsOver lets a caller
 * poll whether everything has faded or stopped, for example after ShutDownVFX.
 */
using BattleTech;
using System;
using System.Collections.Generic;
using System.Linq;
using Harmony;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using BattleTech.Rendering;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Rendering.UI;
using FluffyUnderware.Curvy;
using FluffyUnderware.DevTools;
using FluffyUnderware.DevTools.Extensions;

namespace CustomUnits
{
    public class MechDamageVFXModule
    {
        public Dictionary<string, CustomVFXAnimator> FxAnimators = new Dictionary<string, CustomVFXAnimator>();
        public List<ParticleSystem> ParticleSystems = new List<ParticleSystem>();
        private Mech mech;

        public MechDamageVFXModule( Mech ownerMech) { this.mech = ownerMech; }

        public void Reset()
        {
            if (ParticleSystems.Count > 0)
            {
                foreach (ParticleSystem ps in ParticleSystems)
                    UnityEngine.Object.Destroy(ps.gameObject);
            }
            ParticleSystems.Clear();
        }

        public void Update()
        {
            // The loop runs over a copy because entries are removed from the dictionary inside it,
            // which would otherwise break the enumeration.
            foreach (CustomVFXAnimator animator in FxAnimators.Values.ToList())
                if (animator)
                {
                    animator.Update();
                    // A finished animator is removed under its controller's name and its
                    // controller object destroyed; an animator that tests false is instead found
                    // by reference and removed under whatever key it has.
                    if (!animator.Animator.enabled && animator.FXMeshes.Count == 0)
                    {
                        FxAnimators.Remove(animator.AnimController.name);
                        UnityEngine.Object.Destroy(animator.AnimController.gameObject);
                    }
                }
                else FxAnimators.Remove(FxAnimators.First(kv => ReferenceEquals(kv.Value, animator)).Key);
        }

        public bool IsOver(float minAlpha)
        {
            // Returns true only when every animator's alpha x is at or below minAlpha and no
            // particle system is playing, so two empty collections also count as done.
            bool done = true;
            foreach (CustomVFXAnimator animator in FxAnimators.Values)
                if (animator.FXAlpha.x > minAlpha)
                    done = false;
            foreach (ParticleSystem particle in ParticleSystems)
                if (particle.isPlaying)
                    done = false;
            return done;
        }

        public void ShutDownVFX()
        {
            foreach (CustomVFXAnimator animator in FxAnimators.Values)
                animator.ShutDown();
        }

    }
}
