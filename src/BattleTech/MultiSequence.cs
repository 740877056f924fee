/*
 * Base for sequences that run a list of child sequences side by side. OnUpdate removes and
 * completes finished children, then updates the rest. The sequence counts as complete when no
 * children remain, or when only a finished camera is left. One child may be tracked as the camera:
 * SetCamera swaps it, and the FocusCamera overloads build focal cameras from dialogue distance and
 * height settings. RevealRadius opens fog of war around a point and forces nearby non-player
 * actors visible; OnComplete undoes this and also clears the camera.
 */
using FogOfWar;
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech;
using ZENVORIA.Math;

namespace BattleTech
{
    public class MultiSequence : SequenceBase
    {
        public List<IStackSequence> childSequences
        {
            get;
            protected set;
        }

        public int ChildSequenceCount
        {
            get { return childSequences.Count; }
        }

        public bool acceptsChildren;

        public MultiSequence(CombatGameState Combat) : base(Combat)
        {
            childSequences = new List<IStackSequence>();
        }

        /// <summary>
        /// Sets the message index before adding, then calls the child's OnAdded and the
        /// OnChildSequenceAdded hook, in that order.
        /// </summary>
        public void AddChildSequence(IStackSequence childSequence, int messageIndex)
        {
            childSequence.MessageIndex = messageIndex;
            this.childSequences.Add(childSequence);
            childSequence.OnAdded();
            OnChildSequenceAdded(childSequence);
        }

		/// <summary>
		/// The child currently acting as camera; it is also held in childSequences.
		/// </summary>
		public CameraSequence cameraSequence
		{ get; private set; }

        /// <summary>
        /// Null is ignored. The new camera is added as a child before the old one is taken out of
        /// the list, and the old one gets no OnComplete and no completion message.
        /// </summary>
        public void SetCamera(CameraSequence sequence, int messageIndex)
        {
            if (sequence == null)
            {
                return;
            }

            AddChildSequence(sequence, messageIndex);
            if (cameraSequence != null)
            {
				childSequences.Remove (cameraSequence);
			}
            cameraSequence = sequence;
        }

		/// <summary>
		/// Also true when there is no camera at all.
		/// </summary>
		public bool IsCameraSequenceFinished
		{
			get
			{
				return cameraSequence == null || cameraSequence.IsFinished;
			}
		}

        public virtual void OnChildSequenceAdded(IStackSequence childSequence)
        {
        }

        /// <summary>
        /// Pending time override for the camera; -1 means none, and any positive value is applied
        /// once by OnUpdate.
        /// </summary>
        private float camTimeOut = -1f;
        private float GetCameraDistance(DialogueContent dialogueContent)
        {
            return GetCameraDistance(dialogueContent.cameraDistance);
        }

        /// <summary>
        /// Far, Medium and Close map to 800, 400 and 200; any other value logs an error and gives
        /// 100.
        /// </summary>
        private float GetCameraDistance(DialogCameraDistance cameraDistance)
        {
            switch (cameraDistance)
            {
                case DialogCameraDistance.Far:
                    return 800f;
                case DialogCameraDistance.Medium:
                    return 400f;
                case DialogCameraDistance.Close:
                    return 200f;
            }
            CameraControl.cameraLogger.LogError("ERROR: no camera distance found for camera, returning default 100");
            return 100f;
        }

        /// <summary>
        /// Height derives from distance. Default is the current camera height capped at half the
        /// distance, so Medium (400) with the camera at 250 gives 200. Low is fixed at 32, and High
        /// is half the distance.
        /// </summary>
        private float GetCameraHeight(DialogCameraHeight cameraHeight, float distance)
        {
            switch (cameraHeight)
            {
                case DialogCameraHeight.Default:
                    return Mathf.Min(CameraControl.Instance.CurrentHeight, distance / 2f);
                case DialogCameraHeight.Low:
                    return 32f;
                case DialogCameraHeight.High:
                    return distance / 2f;
            }
            CameraControl.cameraLogger.LogError("ERROR: no camera height found for camera, returning default");
            return CameraControl.Instance.CurrentHeight;
        }

        /// <summary>
        /// Takes effect only once a single child remains alongside an unfinished camera; see
        /// ShouldAutoCompleteCam.
        /// </summary>
        public void SetCameraTimeout(float time)
        {
            this.camTimeOut = time;
        }

        /// <summary>
        /// Removes the camera from the children without completing it.
        /// </summary>
        public void ClearCamera()
        {
            if (cameraSequence != null)
            {
                childSequences.Remove(cameraSequence);
                cameraSequence = null;
            }
        }

        /// <summary>
        /// Looks up the encounter object named by the dialogue's focus and frames it over two
        /// seconds using the dialogue's distance and height. It then reveals the dialogue's radius
        /// around it, tagged with the dialogue GUID.
        /// </summary>
        public void FocusCamera(DialogueContent dialogueContent, string dialogueGuid)
        {

            Vector3 focalPosition = Combat.ItemRegistry.GetItemByGUID<EncounterObjectGameLogic>(dialogueContent.cameraFocus.EncounterObjectGuid).GetCameraFocusPosition();
            float cameraDistance = GetCameraDistance(dialogueContent);
            float cameraHeight = GetCameraHeight(dialogueContent.cameraHeight, cameraDistance);
            CameraSequence focalCamera = CameraControl.Instance.ShowFocalCamAtHeight(focalPosition, cameraHeight, cameraDistance, 2f);
            SetCamera(focalCamera, SequenceGUID);
            float revealRadius = dialogueContent.GetRevealRadius();
            RevealRadius(focalPosition, revealRadius, dialogueGuid);
        }

        /// <summary>
        /// Same as the dialogue form but with explicit settings; the reveal is tagged with the
        /// focus object's GUID.
        /// </summary>
        public void FocusCamera(string cameraFocusGuid, DialogCameraDistance cameraDistance, DialogCameraHeight cameraHeight, float cameraFocusRadius)
        {

            Vector3 focalPosition = Combat.ItemRegistry.GetItemByGUID<EncounterObjectGameLogic>(cameraFocusGuid).GetCameraFocusPosition();


            float cameraDistanceResult = GetCameraDistance(cameraDistance);
            float cameraHeightResult = GetCameraHeight(cameraHeight, cameraDistanceResult);
            CameraSequence focalCamera = CameraControl.Instance.ShowFocalCamAtHeight(focalPosition, cameraHeightResult, cameraDistanceResult, 2f);
            SetCamera(focalCamera, SequenceGUID);
            RevealRadius(focalPosition, cameraFocusRadius, cameraFocusGuid);
        }

        /// <summary>
        /// Frames an actor's current position; the reveal is tagged with the actor's GUID.
        /// </summary>
        public void FocusCamera(AbstractActor actor, DialogCameraDistance cameraDistance, DialogCameraHeight cameraHeight, float cameraFocusRadius)
        {

            Vector3 focalPosition = actor.CurrentPosition;


            float cameraDistanceResult = GetCameraDistance(cameraDistance);
            float cameraHeightResult = GetCameraHeight(cameraHeight, cameraDistanceResult);
            CameraSequence focalCamera = CameraControl.Instance.ShowFocalCamAtHeight(focalPosition, cameraHeightResult, cameraDistanceResult, 2f);
            SetCamera(focalCamera, SequenceGUID);
            RevealRadius(focalPosition, cameraFocusRadius, actor.GUID);
        }

        /// <summary>
        /// Counts reveals made by this sequence so each revealatron GUID is distinct.
        /// </summary>
        int nextRevealatronIndex = 0;
        /// <summary>
        /// A zero radius does nothing, leaving any earlier focal point and shown actors in place.
        /// Otherwise the previous focal point and shown list are cleared first, so only one reveal
        /// is active per sequence.
        /// </summary>
        private void RevealRadius(Vector3 focalPosition, float revealRadius, string parentGUID)
        {
            if (revealRadius != 0f)
            {
                ClearFocalPoint();

                focalPoint = new GameObject("focalPoint");

                // The focal object is snapped 10 units above the terrain under the focal position.
                SnapToTerrain snapToTerrain = focalPoint.AddComponent<SnapToTerrain>();
                snapToTerrain.verticalOffset = 10f;
                focalPoint.transform.position = focalPosition;
                snapToTerrain.UpdatePosition();

                FogOfWarRevealatron revealatron = focalPoint.AddComponent<FogOfWarRevealatron>();
                // For example, parent "abc" gives "abc.0" on the first reveal and "abc.1" on the
                // next.
                revealatron.GUID = parentGUID + String.Format(".{0}", GetNextRevealatronIndex());
                revealatron.radiusMeters = revealRadius;
                
                FogOfWarSystem fow = FogOfWarView.Instance.FowSystem;
                fow.AddRevealatronViewer(revealatron);
                
                // Reveals only non-local-player actors within the radius, judged by current
                // position or, for actors teleported off screen, by their spawn point's position.
                List<AbstractActor> actors = Combat.AllActors;
                ClearShownList();
                shownList = new List<PilotableActorRepresentation>();
                for (int i = 0; i < actors.Count; i++)
                {
                    AbstractActor actor = actors[i];
                    UnitSpawnPointGameLogic usp = Combat.ItemRegistry.GetItemByGUID<UnitSpawnPointGameLogic>(actor.spawnerGUID);
                    if (!actors[i].team.IsLocalPlayer)
                    {
                        // && binds tighter than ||, so the spawn point distance counts only for
                        // teleported actors.
                        if (Vector3.Distance(actors[i].CurrentPosition, focalPosition) < revealRadius || actor.IsTeleportedOffScreen && Vector3.Distance(usp.Position, focalPosition) < revealRadius)
                        {
                            // Actors whose representation is not a PilotableActorRepresentation
                            // are neither forced visible nor tracked.
                            PilotableActorRepresentation repr = actor.GameRep as PilotableActorRepresentation;
                            if (repr != null)
                            {
                                repr.SetForcedPlayerVisibilityLevel(VisibilityLevel.LOSFull, false);
                                shownList.Add(repr);
                            }
                        }
                    }
                }
            }
        }

        private int GetNextRevealatronIndex()
        {
            int index = nextRevealatronIndex;
            nextRevealatronIndex++;
            return index;
        }

        private List<PilotableActorRepresentation> shownList;
        /// <summary>
        /// Restores each forced actor's visibility against all combatants, then drops the list so a
        /// second call does nothing.
        /// </summary>
        protected void ClearShownList()
        {
            if (shownList != null)
            {
                List<ICombatant> allCombatants = Combat.GetAllCombatants();

                for (int i = 0; i < shownList.Count; i++)
                {
                    shownList[i].ClearForcedPlayerVisibilityLevel(allCombatants);
                }
                shownList = null;
            }
        }

        private GameObject focalPoint;
        /// <summary>
        /// Destroying the focal object also destroys its revealatron component.
        /// </summary>
        protected void ClearFocalPoint()
        {
            if (focalPoint != null)
            {
                GameObject.Destroy(focalPoint);
                focalPoint = null;
            }
        }

        /// <summary>
        /// A finished camera left alone still counts as done, so a lingering camera does not hold
        /// the sequence open.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                return (childSequences.Count == 0) || (childSequences.Count == 1 && cameraSequence != null && cameraSequence.IsFinished);
            }
        }

        /// <summary>
        /// Cameras that auto-complete when paused are dropped before the children are suspended.
        /// </summary>
        public override void OnSuspend()
        {
            IsPaused = true;

            if (cameraSequence != null && cameraSequence.AutoCompleteWhenPaused)
            {
                ClearCamera();
            }

            for (int i = 0; i < childSequences.Count; i++)
            {
                childSequences[i].OnSuspend();
            }
        }

        /// <summary>
        /// Resumes only children that report paused, leaving others untouched.
        /// </summary>
        public override void OnResume()
        {
            IsPaused = false;

            for (int i = 0; i < childSequences.Count; i++)
            {
                if (childSequences[i].IsPaused)
                {
                    childSequences[i].OnResume();
                }
            }
        }

        /// <summary>
        /// Walks the list backwards so RemoveAt does not skip the next child. Each finished child
        /// gets its completion message, is removed and then gets OnComplete, and the camera
        /// reference is cleared if it was the one removed.
        /// </summary>
        public override void OnUpdate()
        {
            for (int i = childSequences.Count - 1; i >= 0; i--)
            {
                if (childSequences[i].IsComplete)
                {
                    IStackSequence sequence = childSequences[i];
                    Combat.MessageCenter.PublishMessage(new SequenceCompleteMessage(sequence));

                    childSequences.RemoveAt(i);
                    sequence.OnComplete();

                    if (cameraSequence == sequence)
                    {
                        cameraSequence = null;
                    }
                }
            }

            // Checked after removals, so it sees only remaining children; the timeout is reset so
            // it is applied once.
            if (ShouldAutoCompleteCam)
            {
                cameraSequence.OverrideTimeLeft(camTimeOut);
                camTimeOut = -1f;
            }

            // Children are updated in list order, only after finished ones are removed.
            for (int i = 0; i < childSequences.Count; i++)
            {
                childSequences[i].OnUpdate();
            }
        }

        /// <summary>
        /// True only when a positive timeout is pending, one child remains and an unfinished camera
        /// exists.
        /// </summary>
        protected virtual bool ShouldAutoCompleteCam
        {
            get
            {
                return (camTimeOut > 0) && (childSequences.Count == 1) && (cameraSequence != null) && !cameraSequence.IsFinished;
            }
        }

        /// <summary>
        /// Clears forced visibility, the camera and the focal point before the completion callback
        /// runs.
        /// </summary>
        public override void OnComplete()
        {
            ClearShownList();
            ClearCamera();
            ClearFocalPoint();

            if (CompletedCallback != null)
            {
                CompletedCallback();
            }
        }

        public override void OnCanceled()
        {
        }

        public override bool IsValidMultiSequenceChild
        {
            get
            {
                return false;
            }
        }

        public override bool AutoCombineSameType
        {
            get
            {
                return false;
            }
        }

        public override bool IsParallelInterruptable
        {
            get
            {
                return false;
            }
        }

        public override bool IsCancelable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True for this sequence itself, or recursively for any child that contains the given
        /// sequence.
        /// </summary>
        public override bool Contains(IStackSequence sequence)
        {
            if (this == sequence)
            {
                return true;
            }

            for (int i = 0; i < childSequences.Count; i++)
            {
                if (childSequences[i].Contains(sequence))
                {
                    return true;
                }
            }

            return false;
        }

        public override void OnUndo()
        {
            // dont undo
        }

        /// <summary>
        /// Not saved: Size is 0, ShouldSave is false, and Save and Load write nothing.
        /// </summary>
        public override int Size()
        {
            return 0;
        }

        public override bool ShouldSave()
        {
            return false;
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
        }

        public override void LoadComplete()
        {
        }
    }
}
