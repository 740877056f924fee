/*
 * Gathers the particle systems under a building group's prop anchor and sign parent, sorts them
 * into smoke or steam effects and the rest, and keeps each one's renderer. SetBuildingGroup must
 * come before RefreshCullingGroup, which fills these arrays, and before AddToCullingController,
 * which sizes a sphere from the building's collider and registers with VFXCullingController. Cull
 * then plays, pauses, shows or hides the effects by visibility and distance band, and
 * DisableCustomCulling holds them in the fully active state.
 */
using BattleTech.Rendering;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare
{
	public class VFXCustomCulling : MonoBehaviour
	{

		[ReadOnly]
		[SerializeField]
		private ParticleSystem[] systems;

		[ReadOnly]
		[SerializeField]
		private ParticleSystem[] smokeSystems;

		[ReadOnly]
		[SerializeField]
		private Renderer[] particleRenderers;

		[ReadOnly]
		[SerializeField]
		private UrbanBuildingGroup buildingGroup;

		[ReadOnly]
		[SerializeField]
		private Vector3 cullingCenter = Vector3.zero;

		[ReadOnly]
		[SerializeField]
		private float cullingRadius = 0f;

		private bool isCullingDisabled = false;

		public BoundingSphere boundingSphere
		{
			get
			{
				// The Vector4 packs the center into xyz and the radius into w; both stay zero
				// until AddToCullingController sets them.
				return new BoundingSphere(new Vector4(cullingCenter.x, cullingCenter.y, cullingCenter.z, cullingRadius));
			}
		}

		public void SetBuildingGroup( UrbanBuildingGroup group )
		{
			buildingGroup = group;
		}

		public void RefreshCullingGroup()
		{
			if ( buildingGroup == null )
			{
				throw new Exception( "Attempting to refresh culling group without a builng group assigned." );
			}

			var allParticleSystems = new System.Collections.Generic.List<ParticleSystem>();

			var fxAnchorParticles = buildingGroup.PropAnchor.GetComponentsInChildren<ParticleSystem>();
			var signParticles = buildingGroup.VFXSignParent.GetComponentsInChildren<ParticleSystem>();

			if ( fxAnchorParticles != null && fxAnchorParticles.Length > 0 )
			{
				allParticleSystems.AddRange( fxAnchorParticles );
			}
			if ( signParticles != null && signParticles.Length > 0 )
			{
				allParticleSystems.AddRange( signParticles );
			}

			var sortedSystems = new System.Collections.Generic.List<ParticleSystem>();
			var smokeSortedSystems = new System.Collections.Generic.List<ParticleSystem>();
			var renderers = new System.Collections.Generic.List<Renderer>();

			for ( int systemIndex = 0; systemIndex < allParticleSystems.Count; systemIndex++ )
			{
				var psys = allParticleSystems[systemIndex];

				// The match is a case-sensitive substring test, so "smoke_01" goes to smokeSystems
				// but "Smoke_01" does not.
				if ( psys.gameObject.name.Contains( "smoke" ) || psys.gameObject.name.Contains( "steam" ) )
				{
					smokeSortedSystems.Add( psys );
				}
				else
				{
					sortedSystems.Add( psys );
				}

				// A renderer is recorded for every system, smoke included, and may be null;
				// SetRenderers skips null entries.
				renderers.Add( psys.GetComponent<Renderer>() );
			}

			systems = sortedSystems.ToArray();
			smokeSystems = smokeSortedSystems.ToArray();
			particleRenderers = renderers.ToArray();
		}

		public void AddToCullingController()
		{
			var bounds = buildingGroup.Building.GetComponentInChildren<Collider>().bounds;
			// The radius is the largest half-extent, so extents of (4, 10, 6) give a radius of 10.
			cullingRadius = Mathf.Max( bounds.extents.x, bounds.extents.y, bounds.extents.z );
			// some of the buildings have pivot in the middle, cull center has to be the actual object center for culling
			cullingCenter = bounds.center;
			VFXCullingController.Instance.AddBuilding( this );
		}

		/// <summary>
		/// Disables custom culling of UrbanVFX.
		/// </summary>
		public void DisableCustomCulling()
		{
			isCullingDisabled = true;
			// Forced past the disabled flag, this leaves every effect playing and its renderer
			// shown, as in the nearest band.
			Cull( true, 0, true );
		}

		#region Culling Callbacks

		private void OnStateChanged( CullingGroupEvent sphere )
		{
			Cull( sphere.isVisible, sphere.currentDistance );
		}

		public void Cull( bool visible, int band, bool force = false )
		{
			// Once DisableCustomCulling has run, only forced calls get past this check.
			if ( isCullingDisabled && !force )
			{
				return;
			}

			if ( visible )
			{
				foreach ( var psys in systems )
				{
					if ( psys != null )
					{
						// Only band 0 plays the non-smoke systems; in farther bands they pause
						// while smoke keeps playing and the renderers stay on.
						if ( band == 0 )
						{
							// Passing true also plays the system's child particle systems.
							psys.Play( true );
						}
						else
						{
							psys.Pause( true );
						}
					}
				}
				foreach ( var psys in smokeSystems )
				{
					if ( psys != null )
					{
						psys.Play( true );
					}
				}
				SetRenderers( true );
			}
			else
			{
				// When not visible, every system pauses, including its children, and all renderers
				// are hidden.
				foreach ( var psys in systems )
				{
					if ( psys != null )
					{
						psys.Pause( true );
					}
				}
				foreach ( var psys in smokeSystems )
				{
					if ( psys != null )
					{
						psys.Pause( true );
					}
				}
				SetRenderers( false );
			}
		}

		private void SetRenderers( bool enable )
		{
			// With no renderer array, this does nothing.
			if ( particleRenderers != null )
			{
				foreach ( var renderer in particleRenderers )
				{
					if ( renderer != null )
					{
						renderer.enabled = enable;
					}
				}
			}
		}

		#endregion Culling Callbacks
	}
}
