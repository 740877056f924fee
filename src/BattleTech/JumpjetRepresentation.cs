using System.Collections.Generic;
using BattleTech;
using BattleTech.Rendering;
using UnityEngine;
using fastJSON;

namespace BattleTech
{
	/// <summary>
	/// This class represents a Jumpjet object.
	/// Each mech that has jumpjets will create one of these.
	/// It abstracts out the details of animating and controlling the artwork used to sell the jumpjet being on/off.
	/// </summary>
	public class JumpjetRepresentation : ComponentRepresentation
	{
		/// <summary>
		/// Only Launching and Landed change the jets in SetState. Flight and Landing keep the
		/// current state of the jets.
		/// </summary>
		public enum JumpjetState
		{
			Off = 0,
			Launching,
			Flight,
			Landing,
			Landed,
		};

		public override void Init(ICombatant actor, Transform parentTransform, bool isParented, bool leaveMyParentTransformOutOfThis, string parentDisplayName)
		{
			base.Init(actor, parentTransform, isParented, leaveMyParentTransformOutOfThis, parentDisplayName);

			// Gathered once at Init. playOnAwake is turned off so that reactivating the object
			// does not start the jets.
			jumpjetParticles = new List<ParticleSystem>(transform.GetComponentsInChildren<ParticleSystem>());
			jumpJetLight = GetComponentInChildren<BTLight>(true);
			for (int i = 0; i < jumpjetParticles.Count; i++)
			{
				ParticleSystem jumpJetPS = jumpjetParticles[i];
				if (jumpJetPS == null)
				{
					Debug.LogError("Mech " + actor.Description.Id +
								   " had invalid jumpjet particle " + i);
					continue;
				}
				ParticleSystem.MainModule jumpJetMain = jumpJetPS.main;
				jumpJetMain.playOnAwake = false;
				jumpJetPS.Stop(true);
			}
		}


		/// <summary>
		/// Visibility changes toggle the jets only while airborne, so grounded jets stay off.
		/// </summary>
		public override void OnPlayerVisibilityChanged(VisibilityLevel newLevel)
		{
			if (state == JumpjetState.Launching || state == JumpjetState.Flight || state == JumpjetState.Landing)
			{
				if (newLevel == VisibilityLevel.LOSFull)
				{
					ActivateJets();
				}
				else
				{
					DeactivateJets();
				}
			}
		}

		/// <summary>
		/// Indicates that the jump jet particle systems should be toggled on or off
		/// If on, the thrusters light is also enabled.
		/// </summary>
		public void SetState(JumpjetState newState)
		{
			// Repeating the current state does nothing, so jets are not restarted.
			if (newState == state)
			{
				return;
			}

			state = newState;
			switch (state)
			{
				case JumpjetState.Launching:
					ActivateJets();
					break;
				case JumpjetState.Landed:
					DeactivateJets();
					break;
			}
		}

		private void ActivateJets()
		{
			parentCombatant.GameRep.SetVFXColliderEnabled(false);
			// Read once, so one call treats all particles and the light alike.
			bool isVisibleToPlayer = VisibleToPlayer;
			for (int i = 0; i < jumpjetParticles.Count; i++)
			{
				// Cleared even when hidden, so no stale particles appear later.
				jumpjetParticles[i].Clear(true);
				if (isVisibleToPlayer)
				{
					BTCustomRenderer.SetVFXMultiplier(jumpjetParticles[i]);
					jumpjetParticles[i].Play(true);
				}
			}
			if (isVisibleToPlayer && jumpJetLight != null)
			{
				jumpJetLight.enabled = true;
			}
		}

		/// <summary>
		/// Stops the jets and light whatever the visibility.
		/// </summary>
		private void DeactivateJets()
		{
			for (int i = 0; i < jumpjetParticles.Count; i++)
			{
				jumpjetParticles[i].Stop(true);
			}
			if (jumpJetLight != null)
			{
				jumpJetLight.enabled = false;
			}
			parentCombatant.GameRep.SetVFXColliderEnabled(false);
		}

		public List<ParticleSystem> jumpjetParticles = new List<ParticleSystem>();

		private JumpjetState state;


		private BTLight jumpJetLight;
	}
}
