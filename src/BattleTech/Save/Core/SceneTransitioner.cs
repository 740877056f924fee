/*
 * Runs scene loads one at a time. LoadLevel only queues a transition. Each Update call either
 * starts the next queued transition, once LevelLoader can load, or finishes the active one. A
 * finished transition runs its own callback, then OnSceneLoaded, then clears itself. Reset
 * restores the listener and logs if any work is still pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Save.Core
{
	public class SceneTransitioner
	{
		private class SceneTransition
		{
			public string Scene { get; set; }
			public string Interstitial { get; private set; }

			public event Action OnLoaded = delegate { };

			public bool IsComplete()
			{
				// A transition counts as complete once the loader can load again and its target is
				// this scene.
				return LevelLoader.CanLoadScene() && LevelLoader.LoaderTarget == Scene;
			}

			public void Start()
			{
				if ( !LevelLoader.CanLoadScene() )
					Debug.LogError( "Calling START when we can't load!" );

				// If we're already there we're good to go
				if ( Scene == LevelLoader.LoaderTarget )
					return;

				LevelLoader.LoadScene( Scene, Interstitial );
			}

			public void InvokeOnLoaded()
			{
				try
				{
					// Callback exceptions are logged instead of thrown, so Update still goes on to
					// clear the active transition.
					OnLoaded();
				}
				catch ( Exception e )
				{
					Debug.LogError( string.Format( "Failed to invoke callback for scene {0}:\n{1}", Scene, e ) );
				}
			}

			public SceneTransition()
			{
			}

			public SceneTransition( string scene, string interstitial, Action onLoaded )
			{
				Scene = scene;
				Interstitial = interstitial;
				if ( onLoaded != null )
					OnLoaded += onLoaded;
			}
		}

		public delegate void SceneLoadedHandler( string levelName );

		/// <summary>
		/// The event starts with a no-op subscriber, so it can be raised without a null check while
		/// that subscriber remains.
		/// </summary>
		public event SceneLoadedHandler OnSceneLoaded = DummyListener;

		private Queue<SceneTransition> transitionQueue = new Queue<SceneTransition>();
		private SceneTransition activeTransition;

		public void LoadLevel( string scene, string interstitial, Action callback )
		{
			transitionQueue.Enqueue( new SceneTransition( scene, interstitial, callback ) );
		}

		public void Update()
		{
			if ( activeTransition != null )
			{
				// Check for completion
				if ( !activeTransition.IsComplete() )
					return;

				activeTransition.InvokeOnLoaded();
				try
				{
					OnSceneLoaded( activeTransition.Scene );
				}
				catch ( Exception e )
				{
					Debug.LogError( string.Format( "OnLevelLoaded failed for scene {0}:\n{1}", activeTransition, e ) );
				}
				// Clearing happens in the same call that finishes the transition, so the next
				// dequeue happens on a later Update.
				activeTransition = null;
			}
			else if ( transitionQueue.Count > 0 && LevelLoader.CanLoadScene() )
			{
				activeTransition = transitionQueue.Dequeue();
				activeTransition.Start();
			}
		}

		public void Reset()
		{
			if ( activeTransition != null )
				Debug.LogError( "ActiveTransition still set!" );
			if ( transitionQueue.Count > 0 )
				Debug.LogError( "TransitionQueue still active!" );
			// This replaces every external subscriber with the no-op.
			OnSceneLoaded = DummyListener;
		}

		private static void DummyListener( string dummyVar )
		{
		}
	}
}
