/*
 * Animates a ship model: its pods fold between 0 and 90 degrees about local X, two cores spin in
 * opposite directions, and it drives a main engine and warning lights. Callers request changes
 * through SetRotationState or SetEngineState, or OpenPods and ClosePods. SetStatesInternal
 * compares each requested state with the last applied one and starts the matching coroutine,
 * tracking the running one in activeCoroutine. StartupCore unfolds the pods, spins the cores up
 * and then hands off to the endless RotateCore; StopCore runs the reverse. Update eases
 * timeMultiplier toward 0 or 1 depending on whether sim time is moving, and that value scales both
 * the core spin and the engine spread.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.UI;
using UnityEngine;

namespace BattleTech
{
    public class ArgoController : MonoBehaviour
    {
        [SerializableEnum("RepairStateLocations")]
        public enum RepairStateLocations
        {
            INVALID_UNSET = 0,
            Pod = 1,
            Structure = 2,
            Power = 3,
            Drive = 4
        }

        public enum RotationState
        {
            closed,
            open
        }

        public enum EngineState
        {
            off,
            on
        }

        /// <summary>
        /// Held between 0 (time paused) and 1 (time moving) by Update, which moves it 0.025 per
        /// frame, so a full swing takes 40 frames.
        /// </summary>
        private float timeMultiplier = 1;

        private SGTimePlayPause _timePlayPause;

        /// <summary>
        /// Looked up lazily and cached; while no SGTimePlayPause exists the field stays null, so
        /// each access searches the scene again.
        /// </summary>
        private SGTimePlayPause timePlayPause
        {
            get
            {
                if (_timePlayPause == null)
                    _timePlayPause = FindObjectOfType<SGTimePlayPause>();
                return _timePlayPause;
            }
        }

        private SimGameCameraController _cameraController;

        private SimGameCameraController cameraController
        {
            get
            {
                if (_cameraController == null)
                    _cameraController = FindObjectOfType<SimGameCameraController>();
                return _cameraController;
            }
        }

        /// <summary>
        /// While true, Update returns early, so timeMultiplier and the engine spread scale stay
        /// frozen.
        /// </summary>
        public bool isLoading;

        public DropshipType dropshipType;

        public Transform rotationCore;

        public Transform rotationCounterCore;

        public Transform[] pods;

        public ArgoWarningLight[] warningLights;

        public ArgoMainEngine engine;

        public RotationState currentState = RotationState.open;
        private RotationState lastState = RotationState.open;

        public EngineState currentEngineState = EngineState.on;
        /// <summary>
        /// Defaults to off, the first enum value, until OnEnable copies currentEngineState into it.
        /// </summary>
        private EngineState lastEngineState;

        public float rotationSpeed = 1f;

        public float foldSpeed = 1f;

        /// <summary>
        /// Added to or subtracted from the spin factor each frame in StartupCore and StopCore; 0.1
        /// takes 10 frames from 0 to 1. At 0 those loops never finish.
        /// </summary>
        [Range(0, 1)] public float momentum = 0.1f;

        /// <summary>
        /// Each new animation stops this one first, so only one coroutine writes pod angles and
        /// core rotation at a time.
        /// </summary>
        private System.Collections.IEnumerator activeCoroutine;

        #region REPAIRSTATES

        /// <summary>
        /// Each repair state is an index 0..2 into a three-element array of alternative
        /// GameObjects.
        /// </summary>
        [Range(0, 2)] public int podRepairState;

        [Range(0, 2)] public int structureRepairState;

        [Range(0, 2)] public int powerRepairState;

        [Range(0, 2)] public int driveRepairState;

        public GameObject[] driveStates;
        public GameObject[] pod0States;
        public GameObject[] pod1States;
        public GameObject[] pod2States;
        public GameObject[] spineStates;

        /// <summary>
        /// Activates only comp[state] and deactivates the other two. A null array, an array whose
        /// length is not 3, or a state outside 0..2 leaves every object as it was.
        /// </summary>
        private void SetComponentStates(GameObject[] comp, int state)
        {
            if (comp != null && comp.Length == 3)
            {
                switch (state)
                {
                    case 0:
                        comp[0].SetActive(true);
                        comp[1].SetActive(false);
                        comp[2].SetActive(false);
                        break;

                    case 1:
                        comp[0].SetActive(false);
                        comp[1].SetActive(true);
                        comp[2].SetActive(false);
                        break;

                    case 2:
                        comp[0].SetActive(false);
                        comp[1].SetActive(false);
                        comp[2].SetActive(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Clamps first, so 5 becomes 2 and -1 becomes 0. Power has no visual arrays and is only
        /// stored, and INVALID_UNSET matches no case. Camera colors are refreshed whatever the
        /// location.
        /// </summary>
        public void SetDamageStates(RepairStateLocations location, int value)
        {
            value = Mathf.Clamp(value, 0, 2);

            switch (location)
            {
                case RepairStateLocations.Drive:
                    driveRepairState = value;
                    SetComponentStates(driveStates, driveRepairState);
                    break;

                case RepairStateLocations.Pod:
                    podRepairState = value;
                    SetComponentStates(pod0States, podRepairState);
                    SetComponentStates(pod1States, podRepairState);
                    SetComponentStates(pod2States, podRepairState);
                    break;

                case RepairStateLocations.Power:
                    powerRepairState = value;
                    break;

                case RepairStateLocations.Structure:
                    structureRepairState = value;
                    SetComponentStates(spineStates, structureRepairState);
                    break;
            }

            if (cameraController != null)
                cameraController.SetColors();
        }

        /// <summary>
        /// Stores all four values without clamping and without refreshing camera colors. An
        /// out-of-range value is kept, but SetComponentStates then changes no objects. One pod
        /// state is applied to all three pod arrays.
        /// </summary>
        public void SetDamageStates(int podState, int structureState, int powerState, int driveState)
        {
            podRepairState = podState;
            structureRepairState = structureState;
            powerRepairState = powerState;
            driveRepairState = driveState;

            SetComponentStates(driveStates, driveRepairState);
            SetComponentStates(pod0States, podState);
            SetComponentStates(pod1States, podState);
            SetComponentStates(pod2States, podState);
            SetComponentStates(spineStates, structureState);
        }

        #endregion

        /// <summary>
        /// Engine changes apply only in play mode; until then lastEngineState is not updated, so
        /// the change is still pending. A rotation change stops the running coroutine and starts
        /// StopCore when closing or StartupCore when opening. Updating lastState afterwards makes
        /// repeated calls with the same state do nothing.
        /// </summary>
        private void SetStatesInternal()
        {
            //engines 
            if (currentEngineState != lastEngineState)
                if (Application.isPlaying)
                {
                    if (currentEngineState == EngineState.on)
                        engine.StartEngine(false);
                    else
                        engine.StopEngine(false);
                    lastEngineState = currentEngineState;
                }

            //rotation pods
            if (currentState != lastState)
            {
                if (currentState == RotationState.closed)
                {
                    if (activeCoroutine != null)
                        StopCoroutine(activeCoroutine);
                    activeCoroutine = StopCore();
                    StartCoroutine(activeCoroutine);
                }
                else
                {
                    if (activeCoroutine != null)
                        StopCoroutine(activeCoroutine);
                    activeCoroutine = StartupCore();
                    StartCoroutine(activeCoroutine);
                }

                lastState = currentState;
            }
        }

        /// <summary>
        /// Syncs lastState first so the next SetStatesInternal does not replay a transition. An
        /// open ship spins at once with pods at 0 degrees; a closed one sets pods to 90 and does
        /// not spin. The engine is called with true here, whereas runtime changes pass false.
        /// </summary>
        private void OnEnable()
        {
            lastState = currentState;
            if (currentState == RotationState.open)
            {
                activeCoroutine = RotateCore();
                StartCoroutine(activeCoroutine);

                foreach (var targetE in pods)
                    targetE.localEulerAngles = new Vector3(0, 0, targetE.localEulerAngles.z);
            }
            else
            {
                foreach (var targetE in pods)
                    targetE.localEulerAngles = new Vector3(90, 0, targetE.localEulerAngles.z);
            }

            //engines
            lastEngineState = currentEngineState;
            if (currentEngineState == EngineState.on)
                engine.StartEngine(true);
            else
                engine.StopEngine(true);
        }

        /// <summary>
        /// Re-applies the serialized repair states on each inspector change. Outside play mode the
        /// pods snap to their pose; in play mode the change is animated, but only while the
        /// component is active and enabled, since coroutines need that.
        /// </summary>
        public void OnValidate()
        {
            //managing here the serialized damage states.
            SetDamageStates(podRepairState, structureRepairState, powerRepairState, driveRepairState);

            if (!Application.isPlaying)
            {
                if (currentState == RotationState.closed)
                    ClosePodsImmediate();
                else
                    OpenPodsImmediate();
            }
            else
            {
                if (isActiveAndEnabled)
                    SetStatesInternal();
            }
        }

        /// <summary>
        /// Drops the reference as well, so a later SetStatesInternal does not try to stop a
        /// coroutine that is no longer running.
        /// </summary>
        private void OnDisable()
        {
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
                activeCoroutine = null;
            }
        }

        public void SetRotationState(RotationState newState)
        {
            currentState = newState;
            SetStatesInternal();
        }

        public void SetEngineState(EngineState newState)
        {
            currentEngineState = newState;
            SetStatesInternal();
        }

        public void OpenPods()
        {
            SetRotationState(RotationState.open);
        }

        public void ClosePods()
        {
            SetRotationState(RotationState.closed);
        }

        /// <summary>
        /// Snaps pods to 0 and starts spinning only when playing and enabled. Setting both
        /// currentState and lastState makes a later SetStatesInternal see no pending change.
        /// </summary>
        public void OpenPodsImmediate()
        {
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
                activeCoroutine = null;
            }

            foreach (var targetE in pods)
                targetE.localEulerAngles = new Vector3(0, 0, targetE.localEulerAngles.z);

            if (Application.isPlaying && isActiveAndEnabled)
            {
                activeCoroutine = RotateCore();
                StartCoroutine(activeCoroutine);
            }

            foreach (var warning in warningLights)
                warning.StopWarning();

            currentState = RotationState.open;
            lastState = RotationState.open;
        }

        /// <summary>
        /// Snaps pods to 90 without starting any spin, and syncs both state fields the same way
        /// OpenPodsImmediate does.
        /// </summary>
        public void ClosePodsImmediate()
        {
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
                activeCoroutine = null;
            }

            foreach (var targetE in pods)
                targetE.localEulerAngles = new Vector3(90, 0, targetE.localEulerAngles.z);

            foreach (var warning in warningLights)
                warning.StopWarning();

            currentState = RotationState.closed;
            lastState = RotationState.closed;
        }

        /// <summary>
        /// The fold parameter t runs from 1 down to 0 in steps of 0.1*foldSpeed, and each pod angle
        /// is SmoothStep(0,1,t)*90. With foldSpeed 1, t=0.5 gives 45 degrees, over about 10 frames.
        /// </summary>
        private IEnumerator StartupCore()
        {
            foreach (var warning in warningLights)
                warning.StartWarning();
            var t = 1f;
            while (t > 0)
            {
                var euler = Mathf.SmoothStep(0, 1, t) * 90f;
                foreach (var targetE in pods)
                    targetE.localEulerAngles = new Vector3(euler, 0, targetE.localEulerAngles.z);

                t -= .1f * foldSpeed;
                yield return null;
            }

            // Float steps can leave the last t just above 0, so the pods are snapped to exactly 0
            // here.
            foreach (var targetE in pods)
                targetE.localEulerAngles = new Vector3(0, 0, targetE.localEulerAngles.z);

            var startup = 0f;
            while (startup < 1)
            {
                // The spin factor ramps from 0 to 1; the counter core turns the opposite way at
                // half the rate.
                rotationCore.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime * startup), Space.Self);
                rotationCounterCore.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime * startup * .5f),
                    Space.Self);
                startup = Mathf.Clamp01(startup + momentum);
                yield return null;
            }

            foreach (var warning in warningLights)
                warning.StopWarning();

            // Replaces itself as activeCoroutine, so a later state change stops RotateCore rather
            // than this finished routine.
            activeCoroutine = RotateCore();
            StartCoroutine(activeCoroutine);
        }


        /// <summary>
        /// Pausing from 1 takes 40 frames to reach 0. Engine spread scale is lerped from 1.2
        /// (paused) to 2 (moving) on every axis.
        /// </summary>
        private void Update()
        {
            if(isLoading)
                return;
            var timePaused = false;
            if (timePlayPause != null)
                timePaused = !timePlayPause.TimeMoving;

            if (timePaused && timeMultiplier > 0)
                timeMultiplier -= .025f;
            else if (!timePaused && timeMultiplier < 1)
                timeMultiplier += .025f;

            // The 0.025 float steps can overshoot slightly past 0 or 1, and this clamp brings the
            // value back into range.
            timeMultiplier = Mathf.Clamp(timeMultiplier, 0, 1);

            var engineSpreadSpeed = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1.2f), new Vector3(2f, 2f, 2f), timeMultiplier);
            engine.engineSpread.transform.localScale = engineSpreadSpeed;
        }

        /// <summary>
        /// Runs until stopped. The speed blend goes from 0.125 when timeMultiplier is 0 to 1.5 when
        /// it is 1, and the counter core again turns at half rate in reverse.
        /// </summary>
        private IEnumerator RotateCore()
        {
            while (true)
            {
                var rotationSpeedBlend = Mathf.Lerp(.125f, 1.5f, timeMultiplier);
                rotationCore.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime * rotationSpeedBlend), Space.Self);
                rotationCounterCore.Rotate(
                    new Vector3(0, 0, -rotationSpeed * Time.deltaTime * .5f * rotationSpeedBlend), Space.Self);
                yield return null;
            }
        }

        /// <summary>
        /// Mirrors StartupCore in reverse order: the spin factor drops from 1 to 0 by momentum per
        /// frame, then t rises from 0 to 1 to fold the pods up to 90 degrees.
        /// </summary>
        private IEnumerator StopCore()
        {
            foreach (var warning in warningLights)
                warning.StartWarning();

            var startup = 1f;
            while (startup > 0)
            {
                rotationCore.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime * startup), Space.Self);
                rotationCounterCore.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime * startup * .5f),
                    Space.Self);
                startup = Mathf.Clamp01(startup - momentum);
                yield return null;
            }

            var t = 0f;
            while (t < 1)
            {
                var euler = Mathf.SmoothStep(0, 1, t) * 90f;
                foreach (var targetE in pods)
                    targetE.localEulerAngles = new Vector3(euler, 0, targetE.localEulerAngles.z);
                t += .1f * foldSpeed;
                yield return null;
            }

            foreach (var targetE in pods)
                targetE.localEulerAngles = new Vector3(90, 0, targetE.localEulerAngles.z);

            foreach (var warning in warningLights)
                warning.StopWarning();
            // Clearing the field on completion keeps SetStatesInternal and OnDisable from stopping
            // a finished coroutine.
            activeCoroutine = null;
        }
    }
}
