/*
 * Drives the clickable characters and screens of the sim-game hub. Each instance registers itself
 * by character type in a static registry on Awake and leaves it on OnDestroy, and static methods
 * use that registry to show, hide, pulse or clear every object of a type. Highlights are written
 * as a _HighlightColor value through a shared MaterialPropertyBlock on the cached child renderers,
 * either held steady while the pointer hovers or ramped up and down by a coroutine. Pointer events
 * count only when the room manager allows diegetic UI and places this type in the current room;
 * they then play sounds, spawn or clear tooltips and publish a click message.
 */
using BattleTech.UI.Tooltips;
using ZENVORIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech
{
    public class SimGameCharacter : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler,
        IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
    {
        /// <summary>
        /// Caches the shader property ID once, so each SetColor call passes an int instead of
        /// hashing the property name.
        /// </summary>
        private static class Uniforms
        {
            // ReSharper disable once InconsistentNaming
            internal static readonly int _HighlightColor = Shader.PropertyToID("_HighlightColor");
        }

        // Looking up animControllers by GetComponent on every frame adds up
        // Cache it when first called and use the cache from there on
        private Animator _animController;
        /// <summary>
        /// Unity's overloaded null check makes this fetch the Animator again if the cached one was
        /// destroyed. It still returns null on objects without an Animator, so callers test the
        /// result.
        /// </summary>
        private Animator animController
        {
            get
            {
                if (_animController == null)
                    _animController = GetComponent<Animator>();

                return _animController;
            }
        }
        
        /// <summary>
        /// Registry key for this instance. NONE opts the object out of registration, tooltip IDs
        /// and renderer caching in Awake.
        /// </summary>
        public SimGameState.SimGameCharacterType character;

        /// <summary>
        /// Read by PulseScreens, so an object under the pointer keeps its hover colour instead of
        /// being pulsed.
        /// </summary>
        protected bool mouseHover { get; set; }
        /// <summary>
        /// Maps each type to all live instances of it, since several scene objects can share one
        /// type. Awake rebuilds it lazily after ClearStaticData.
        /// </summary>
        private static Dictionary<SimGameState.SimGameCharacterType, List<SimGameCharacter>> charDict = null;

        /// <summary>
        /// Visibility flag per type, indexed by casting the enum to int. It is filled all-true once
        /// and afterwards changed only by SetCharacter.
        /// </summary>
        private static bool[] charMap = null;
        /// <summary>
        /// Marks a conference-room instance. SetCharacter fires its ConferenceRoom trigger when it
        /// is shown, and OnClick ignores it.
        /// </summary>
        public bool conference = false;

        /// <summary>
        /// Child renderers captured in Awake. The array is null for NONE instances, which
        /// SetHighlightColor tolerates.
        /// </summary>
        private Renderer[] renderers;
        /// <summary>
        /// One block shared by all instances and reused to avoid allocating per call. Each write
        /// first loads the target renderer's existing values into it, so only the highlight colour
        /// changes.
        /// </summary>
        private static MaterialPropertyBlock mpb = null;

        /// <summary>
        /// The running pulse, kept so that a new pulse or a hover highlight can stop it.
        /// </summary>
        private IEnumerator activeCoroutine = null;

        // this object will be the same under every object that has this script
        // cache it to prevent repeated FindObjectOfType calls
        private static SimGameCameraController _camController;

        /// <summary>
        /// Static cache shared by every instance. FindObjectOfType runs again only after the cached
        /// controller is destroyed or ClearStaticData nulls it.
        /// </summary>
        private static SimGameCameraController camController 
        {
            get 
            {
                if (_camController == null) 
                {
                    _camController = FindObjectOfType<SimGameCameraController>();
                }
                
                return _camController;
            }
        }

        /// <summary>
        /// Counter shared across all instances; each registered instance takes the next value in
        /// Awake.
        /// </summary>
        private static ulong NextTooltipID = 0;

        public const ulong SystemObjectID = 0x01;
        private ulong TooltipID; 


        /// <summary>
        /// Sets the low bit of this instance's ID, so TooltipID 6 gives 7. OnPointerEnter passes
        /// this and SystemObjectID to SpawnTooltip as separate arguments.
        /// </summary>
        public ulong GetSystemTooltipID()
        {
            return TooltipID | SystemObjectID;
        }

        /// <summary>
        /// The post-increment hands out 0, 1, 2 and so on, in the order Awake runs.
        /// </summary>
        public void SetTooltipID()
        {
            TooltipID = NextTooltipID;
            NextTooltipID += 1;
        }

        /// <summary>
        /// Clear any static references to ensure memory is reclaimed properly.
        /// </summary>
        public static void ClearStaticData()
        {
            // After this, SetCharacter and SetCharacters return false until an Awake rebuilds the
            // registry. charMap is left as it is.
            charDict = null;
            _camController = null;
        }

        /// <summary>
        /// Registers this instance under its type and caches its renderers; NONE instances return
        /// before any of this.
        /// </summary>
        private void Awake()
        {
            if (character == SimGameState.SimGameCharacterType.NONE)
                return;

            if (charDict == null)
            {
                charDict = new Dictionary<SimGameState.SimGameCharacterType, List<SimGameCharacter>>();
            }

            SetTooltipID();

            renderers = gameObject.GetComponentsInChildren<Renderer>();

            List<SimGameCharacter> charList = null;
            // The first instance of a type creates its list and later ones append to it, so one
            // type can map to several objects.
            if (!charDict.TryGetValue(character, out charList))
            {
                charList = new List<SimGameCharacter>();
                charDict.Add(character, charList);
            }

            charList.Add(this);
            
            // Only fill charMap on first time
            if (charMap == null || charMap.Length == 0)
            {
                // One slot per enum name, with every type starting enabled, so IsEnabled reports
                // true for a type until SetCharacter turns it off.
                charMap = new bool[System.Enum.GetNames(typeof(SimGameState.SimGameCharacterType)).Length];
                for (int i = 0; i < charMap.Length; i++)
                {
                    charMap[i] = true;
                }
            }
        }

        /// <summary>
        /// Removes this instance from its type's list so static calls no longer reach a destroyed
        /// object. The list itself stays in the registry even when empty.
        /// </summary>
        void OnDestroy()
        {
            if (character == SimGameState.SimGameCharacterType.NONE)
                return;

            if (charDict == null)
            {
                return;
            }

            List<SimGameCharacter> charList = null;
            if (charDict.TryGetValue(character, out charList))
            {
                charList.Remove(this);
            }
        }

        /// <summary>
        /// Returns false only when no registry exists. Results of the individual SetCharacter calls
        /// are not combined, so unregistered types are skipped silently.
        /// </summary>
        public static bool SetCharacters(SimGameState.SimGameCharacterType[] characters, bool state)
        {
            if (charDict == null)
            {
                return false;
            }

            for (int i = 0; i < characters.Length; i++)
            {
                SetCharacter(characters[i], state);
            }

            return true;
        }

        /// <summary>
        /// Shows or hides every registered object of one type. It returns false, leaving charMap
        /// unchanged, when the registry is gone or the type never registered.
        /// </summary>
        public static bool SetCharacter(SimGameState.SimGameCharacterType theCharacter, bool state)
        {
            if (charDict == null)
            {
                return false;
            }

            List<SimGameCharacter> charList = null;
            if (!charDict.TryGetValue(theCharacter, out charList))
            {
                return false;
            }

            foreach (SimGameCharacter character in charList)
            {
                character.gameObject.SetActive(state);
                // The trigger is set after SetActive(true), so the now-active Animator receives
                // it; hidden objects get no trigger.
                if (state && character.conference && character.animController != null)
                {
                    character.animController.SetTrigger("ConferenceRoom");
                }
            }

            // Recorded even when the list is empty, so IsEnabled and ToggleCharacter follow the
            // last requested state.
            charMap[(int)theCharacter] = state;
            return true;
        }

        /// <summary>
        /// Flips the stored flag: a type marked true is hidden through SetCharacter(type, false),
        /// and a type marked false is shown.
        /// </summary>
        public static bool ToggleCharacter(SimGameState.SimGameCharacterType theCharacter)
        {
            return SetCharacter(theCharacter, !charMap[(int)theCharacter]);
        }

        /// <summary>
        /// Before any Awake has built charMap, this reports false for every type.
        /// </summary>
        public static bool IsEnabled(SimGameState.SimGameCharacterType theCharacter)
        {
            if (charMap == null || charMap.Length == 0)
            {
                return false;
            }

            return charMap[(int)theCharacter];
        }

        /// <summary>
        /// Restarts a pulse on every registered instance of every type, with no filter on hover or
        /// room.
        /// </summary>
        public static void PulseAll(float duration)
        {
            foreach (var pair in charDict)
            {
                foreach (SimGameCharacter character in pair.Value)
                {
                    character.PulseHighlight(duration);
                }
            }
        }

        /// <summary>
        /// Pulses only the eight screen-style types listed below, and only those not hovered and
        /// valid for the current room. A pulse therefore never overrides a hover highlight or
        /// lights an object outside the room.
        /// </summary>
        public static void PulseScreens(float duration)
        {
            if (charDict == null) { return; }
            foreach (var pair in charDict)
            {
                foreach (SimGameCharacter character in pair.Value)
                {
                    if (character.character == SimGameState.SimGameCharacterType.BREAKDOWN
                        || character.character == SimGameState.SimGameCharacterType.COMMANDER
                        || character.character == SimGameState.SimGameCharacterType.CONTRACTS
                        || character.character == SimGameState.SimGameCharacterType.HERALDRY
                        || character.character == SimGameState.SimGameCharacterType.MECHLAB
                        || character.character == SimGameState.SimGameCharacterType.MECHWARRIORS
                        || character.character == SimGameState.SimGameCharacterType.MEMORIAL
                        || character.character == SimGameState.SimGameCharacterType.NAVSCREEN)
                    {
                        if (!character.mouseHover && character.CheckDiagetic())
                        {
                            character.PulseHighlight(duration);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Left-click path from OnPointerClick. Conference instances return before any sound,
        /// message or tooltip work.
        /// </summary>
        public void OnClick()
        {
            if (conference)
            {
                return;
            }

            SimGameState simState = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation;
            if (null != simState)
            {
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_sim_object_select, WwiseManager.GlobalAudioObject);

                SimGameCharacterClickedMessage message = new SimGameCharacterClickedMessage(character);
                simState.MessageCenter.PublishMessage(message);
                // Be explicit about which highlight we want to set off. if sim game simDisplayOnHighlight == true this wont always be white
                SetHighlightColor(false);
            }

            // NONE instances never spawned a tooltip in OnPointerEnter, so there is nothing to
            // clear.
            if (character == SimGameState.SimGameCharacterType.NONE)
                return;

            // This is redundant due to SimGameCharacter.OnPointerExit, but this gets called first
            TooltipManager tmanager = LazySingletonBehavior<TooltipManager>.Instance;
            tmanager.ClearTooltip();
        }

        /// <summary>
        /// true paints the camera controller's simHighlight colour, or white if no controller is
        /// found, and first stops a running pulse so it cannot overwrite that colour on later
        /// frames. false paints black, the off value, and leaves any running pulse going.
        /// </summary>
        private void SetHighlightColor(bool state)
        {
            if (state && activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
                activeCoroutine = null;
            }

            Color highlightColor = camController != null ? camController.simHighlight : Color.white;
            Color newColor = state ? highlightColor : Color.black;

            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }

            if (renderers != null)
            {
                foreach (Renderer renderer in renderers)
                {
                    // Skips renderers destroyed since Awake cached them.
                    if (renderer == null)
                    {
                        continue;
                    }

                    renderer.GetPropertyBlock(mpb);
                    mpb.SetColor(Uniforms._HighlightColor, newColor);
                    renderer.SetPropertyBlock(mpb);
                }
            }
        }

        /// <summary>
        /// Inactive objects return early, because Unity cannot start a coroutine on them. An
        /// existing pulse is stopped first, so two routines never write the colour at once.
        /// </summary>
        public void PulseHighlight(float duration)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
            }

            activeCoroutine = PulseRoutine(duration);
            StartCoroutine(activeCoroutine);
        }

        /// <summary>
        /// Ramps the highlight from black to white over the first half of duration and back over
        /// the second half, eased with SmoothStep. For duration 2 at t = 0.25s, progress is 0.25
        /// and SmoothStep gives 0.15625. A duration of zero or less runs neither loop.
        /// </summary>
        private IEnumerator PulseRoutine(float duration)
        {
            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }

            float timeElapsed = 0f;

            while (timeElapsed < duration * 0.5f) // 1/2 of duration
            {
                float progress = timeElapsed / (duration * 0.5f);
                float lerp = Mathf.SmoothStep(0f, 1f, progress);
                Color newColor = new Color(lerp, lerp, lerp);
                foreach (Renderer renderer in renderers)
                {
                    renderer.GetPropertyBlock(mpb);
                    mpb.SetColor(Uniforms._HighlightColor, newColor);
                    renderer.SetPropertyBlock(mpb);
                }
                // Time is advanced after writing, so the first frame writes progress 0 (black),
                // and each loop exits on the first frame past its limit.
                timeElapsed += Time.deltaTime;
                yield return null;
            }

            while (timeElapsed < duration) // 1/2 of duration
            {
                // Progress is measured from the midpoint: with duration 2 and t = 1.5s it is (1.5
                // - 1) / 1 = 0.5, giving a grey of 0.5 on the way down.
                float progress = (timeElapsed - (duration * 0.5f)) / (duration * 0.5f);
                float lerp = Mathf.SmoothStep(1f, 0f, progress);
                Color newColor = new Color(lerp, lerp, lerp);
                foreach (Renderer renderer in renderers)
                {
                    renderer.GetPropertyBlock(mpb);
                    mpb.SetColor(Uniforms._HighlightColor, newColor);
                    renderer.SetPropertyBlock(mpb);
                }
                timeElapsed += Time.deltaTime;
                yield return null;
            }

            // Cleared so that SetHighlightColor(true) and PulseHighlight do not try to stop a
            // finished routine.
            activeCoroutine = null;
        }

        /// <summary>
        /// Paints every registered instance black; running pulses are not stopped here.
        /// </summary>
        public static void ClearAllHighlights()
        {
            foreach (var pair in charDict)
            {
                foreach (SimGameCharacter character in pair.Value)
                {
                    character.SetHighlightColor(false);
                }
            }
        }

        /// <summary>
        /// StartDialog and EndDialog fire the IntoDialog and OutDialog triggers; objects without an
        /// Animator are left alone.
        /// </summary>
        public void StartDialog()
        {
            if (animController != null)
            {
                animController.SetTrigger("IntoDialog");
            }
        }

        public void EndDialog()
        {
            if (animController != null)
            {
                animController.SetTrigger("OutDialog");
            }
        }

        public void StartConference()
        {
            
        }

        public void EndConference()
        {

        }

        /// <summary>
        /// True only when a game instance exists, the simulation is running, the room manager
        /// allows diegetic UI and it reports this type as present in the current room. Every
        /// pointer handler and PulseScreens check this first.
        /// </summary>
        private bool CheckDiagetic()
        {
            // Make sure diagetic UI is enabled and this character should currently be reflected in this room.
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance
                && UnityGameInstance.BattleTechGame.Simulation != null
                && UnityGameInstance.BattleTechGame.Simulation.RoomManager.CanDiagetic()
                && UnityGameInstance.BattleTechGame.Simulation.RoomManager.IsThisDiegeticInTheRoom(character))
            {
                return true;
            }
            return false;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (CheckDiagetic() == false)
            {
                //this sim character does not qualify for highlights and tool tips
                return;
            }

            // Only the left button counts as a click.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnClick();
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (CheckDiagetic() == false)
            {
                //this sim character does not qualify for highlights and tool tips
                return;
            }

            // Hover turns on the highlight and plays the hover sound before the NONE check, so
            // untyped objects still highlight but get no tooltip.
            this.mouseHover = true;
            SetHighlightColor(true);

            WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_sim_object_hover, WwiseManager.GlobalAudioObject);

            if (character == SimGameState.SimGameCharacterType.NONE)
                return;

            BaseDescriptionDef bdd = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.GetSimGameCharacterTooltipDesc(character);

            if (bdd != null)
            {
                // Spawned only when the simulation returns a description for this type.
                LazySingletonBehavior<TooltipManager>.Instance.SpawnTooltip(bdd, GetSystemTooltipID(), SystemObjectID, 0.5f);
            }
            return;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (CheckDiagetic() == false)
            {
                //this sim character does not qualify for highlights and tool tips
                return;
            }

            // Mirror of OnPointerEnter: clears hover and highlight for every qualifying object,
            // and clears the tooltip only for typed ones.
            this.mouseHover = false;
            SetHighlightColor(false);

            {
                if (character == SimGameState.SimGameCharacterType.NONE)
                    return;

                TooltipManager tmanager = LazySingletonBehavior<TooltipManager>.Instance;

                tmanager.ClearTooltip();
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (CheckDiagetic() == false)
            {
                //this sim character does not qualify for highlights and tool tips
                return;
            }

            // Restores the hover flag and highlight that OnPointerDown cleared, so a press dims
            // the object until the button is released.
            this.mouseHover = true;
            SetHighlightColor(true);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (CheckDiagetic() == false)
            {
                //this sim character does not qualify for highlights and tool tips
                return;
            }

            // Pressing drops both the highlight and the hover flag, so PulseScreens may pulse this
            // object while the button is held.
            this.mouseHover = false;
            SetHighlightColor(false);
        }

        public Vector3 flashpointOffset = Vector3.zero;
    }
}
