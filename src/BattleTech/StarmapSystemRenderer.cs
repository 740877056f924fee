/*
 * Draws one star system on the star map with its overlays: a star sprite chosen by visited state,
 * an outer ring that grows and turns when selected, marker renderers, and at most one instance
 * each of the flashpoint, faction-capital, black-market and highlight prefabs, all parented under
 * this object. Init places and colours the star, then ResetSpecialIndicators removes every
 * overlay. Setters that show an icon hide the star; SetBiome and SetStore only choose a highlight
 * prefab, and ShowCurrentHighlightedObject must be called afterwards to create it. Selected and
 * Deselected run a short coroutine on the ring, stopping any that is already running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{

    public class StarmapSystemRenderer : MonoBehaviour
    {
        // Refs & Vars
        private static MaterialPropertyBlock _mpb;
        /// <summary>
        /// One property block shared by every instance; Init clears it and sets the colour before
        /// each SetPropertyBlock call, so its contents between calls carry no meaning.
        /// </summary>
        private static MaterialPropertyBlock mpb
        {
            get
            {
                if (_mpb == null)
                    _mpb = new MaterialPropertyBlock();
                return _mpb;
            }
        }

        /// <summary>
        /// Size Init applies to the interaction collider on every call.
        /// </summary>
        public static Vector3 NormalColliderSize = new Vector3(4f,4f,0.1f);
        public static Vector3 FlashpointColliderSize = new Vector3(4f, 4f, 0.1f);

        public StarSystemNode system;

        public Renderer starInner; // star material for visited systems
        public Renderer starOuter; // star selected scaling ref

        public Renderer starInnerUnvisited; // star material for unvisited systems

        /// <summary>
        /// Toggled by SetArgo and SetNotification, which touch the GameObject only when the state
        /// actually changes.
        /// </summary>
        public Renderer argoMarker;
        public Renderer notificationMarker;
        public Renderer fuelMarker;

        public BoxCollider interactionCollider;

        /// <summary>
        /// Prefabs; each matching Local field holds the instance created under this transform, or
        /// null while hidden.
        /// </summary>
        public GameObject flashpointAvailableObj;
        public GameObject flashpointActiveObj;

        public GameObject flashpointAvailableLocal;
        public GameObject flashpointActiveLocal;

        public GameObject flashpointMiniCampaignObj;
        public GameObject flashpointMiniCampaignLocal;

        /// <summary>
        /// Prefabs picked by faction name in SetFactionCapital; currentFactionObj holds the single
        /// instance created from one of them.
        /// </summary>
        public GameObject factionSteinerObj;
        public GameObject factionKuritaObj;
        public GameObject factionDavionObj;
        public GameObject factionMarikObj;
        public GameObject factionLiaoObj;
        public GameObject factionMagistracyObj;
        public GameObject factionTaurianObj;
        public GameObject factionPiratesObj;
        public GameObject blackMarketObj;

        public GameObject currentFactionObj;
        public GameObject currentBlackMarketObj;

        /// <summary>
        /// Highlight prefabs picked by SetBiome; the instance is created later by
        /// ShowCurrentHighlightedObject.
        /// </summary>
        public GameObject biome_VacuumPartialObj;
        public GameObject biome_VacuumObj;
        public GameObject biome_UrbanObj;
        public GameObject biome_TropicalObj;
        public GameObject biome_PolarObj;
        public GameObject biome_NormalObj;
        public GameObject biome_HeatedObj;
        public GameObject biome_CooledObj;

        public GameObject store_PriorityObj;

        /// <summary>
        /// Live highlight instance, replaced on each ShowCurrentHighlightedObject call.
        /// </summary>
        protected GameObject currentHighlightObj;
        private GameObject highlightObjSelected; // the item to highlight is the system is selected

        public Color systemColor;

        /// <summary>
        /// Only an eighth is used: select and deselect each animate over 1.6 / 8 = 0.2 seconds.
        /// </summary>
        const float travelDuration = 1.6f;

        /// <summary>
        /// The running ring animation, kept so a new one can stop it; null when idle.
        /// </summary>
        IEnumerator activeCoroutine;

        bool beenVisited;

        /// <summary>
        /// Uniform ring scales: 6 when selected, 4 after deselecting a visited system, 0 after
        /// deselecting an unvisited one, which hides the ring.
        /// </summary>
        float selectedScale = 6f;
        float visitedScale = 4f;
        float deselectedScale = 0f;

        /// <summary>
        /// Non-empty while a store highlight is shown; IsHightlightActive and
        /// ShowCurrentHighlightedObject read it with currentlyShowingBiome.
        /// </summary>
        string priorityStoreFilter;
        Biome.BIOMESKIN currentlyShowingBiome;

        #region State
        public bool CanTravel { get; private set; }

        public bool IsSelected { get; private set; }

        #endregion

        #region Interface

        // change system color if needed (ie it was travelled to); returns true if a change was needed and made
        public bool Init(StarSystemNode sys, Color color, bool isAllowed, bool hasBeenVisited)
        {
            interactionCollider.size = NormalColliderSize;

            // Must be computed before systemColor and CanTravel are overwritten; on the first Init
            // it compares with a default Color and false.
            var didChange = systemColor != color || CanTravel != isAllowed;

            IsSelected = false;
            system = sys;

            gameObject.transform.position = StarmapRenderer.NormalizeToMapSpace(sys.NormalizedPosition);

            systemColor = color;

            // Cleared so biome or store choices from a previously shown system are not carried
            // over.
            currentlyShowingBiome = Biome.BIOMESKIN.UNDEFINED;
            highlightObjSelected = null;

            UpdateVisited(hasBeenVisited);
            
            mpb.Clear();
            // Inner stars get the colour doubled per channel, alpha included, e.g. (0.5, 0.3, 0.1,
            // 1) becomes (1, 0.6, 0.2, 2); the ring gets the plain colour.
            mpb.SetColor("_Color", systemColor * new Color(2f, 2f, 2f));
            starInner.SetPropertyBlock(mpb);
            starInnerUnvisited.SetPropertyBlock(mpb);

            mpb.SetColor("_Color", systemColor);
            starOuter.SetPropertyBlock(mpb);
            // The ring is hidden for systems that cannot be travelled to.
            starOuter.enabled = isAllowed;

            CanTravel = isAllowed;

            ResetSpecialIndicators();
            return didChange;
        }

        /// <summary>
        /// True when a real biome (neither UNDEFINED nor generic) or a store filter is in effect;
        /// generic counts only when includeNormalBiome is true. Example: generic,
        /// includeNormalBiome false and no store gives false.
        /// </summary>
        public bool IsHightlightActive(bool includeNormalBiome)
        {
            // if we check for normal, just see if highlighting is on at all
            if (includeNormalBiome && currentlyShowingBiome == Biome.BIOMESKIN.generic)
            {
                return true;
            }

            if ((currentlyShowingBiome != Biome.BIOMESKIN.UNDEFINED) &&
                (currentlyShowingBiome != Biome.BIOMESKIN.generic))
            {
                return true;
            }

            if (!String.IsNullOrEmpty(priorityStoreFilter))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Also turns the star back on, even if an overlay had hidden it.
        /// </summary>
        public void UpdateVisited(bool hasBeenVisited)
        {
            beenVisited = hasBeenVisited;
            SetStarVisibility(true);
        }

        /// <summary>
        /// Off hides both sprites; on shows exactly one of them, chosen by beenVisited.
        /// </summary>
        void SetStarVisibility(bool starOn)
        {
            if (!starOn)
            {
                starInner.gameObject.SetActive(false);
                starInnerUnvisited.gameObject.SetActive(false);
                return;
            }

            starInner.gameObject.SetActive(beenVisited);
            starInnerUnvisited.gameObject.SetActive(!beenVisited);
        }

        /// <summary>
        /// Shows the star first, then calls each setter with its off value; SetStore("") clears the
        /// highlight choice and ShowCurrentHighlightedObject destroys any highlight instance.
        /// SetFactionCapital hides the star again only if the no-faction value's name matches one
        /// of its cases.
        /// </summary>
        public void ResetSpecialIndicators()
        {
            SetStarVisibility(true);

            SetFlashpointAvailable(false);
            SetFlashpointActive(false);

            SetFlashpointMiniCampaign(false);

            SetFactionCapital(FactionEnumeration.GetNoFactionValue());

            SetBlackMarket(false);

            SetBiome(Biome.BIOMESKIN.UNDEFINED);

            SetStore("");

            ShowCurrentHighlightedObject();
        }

        public void SetArgo(bool state)
        {
            if (argoMarker.gameObject.activeSelf != state)
                argoMarker.gameObject.SetActive(state);
        }

        public void SetNotification(bool state)
        {
            if (notificationMarker.gameObject.activeSelf != state)
                notificationMarker.gameObject.SetActive(state);
        }

        /// <summary>
        /// Showing creates the instance only if none exists and hiding destroys it, so repeating
        /// the same state does nothing; the two methods below follow the same pattern.
        /// </summary>
        public void SetFlashpointAvailable(bool state)
        {
            if (state)
            {
                if(flashpointAvailableLocal == null)
                    flashpointAvailableLocal = UnityEngine.Object.Instantiate(flashpointAvailableObj, gameObject.transform, false);
            }
            else
            {
                if (flashpointAvailableLocal != null)
                {
                    UnityEngine.Object.Destroy(flashpointAvailableLocal);
                    flashpointAvailableLocal = null;
                }
            }
        }

        public void SetFlashpointActive(bool state)
        {
            if (state)
            {
                if (flashpointActiveLocal == null)
                    flashpointActiveLocal = UnityEngine.Object.Instantiate(flashpointActiveObj, gameObject.transform, false);
            }
            else
            {
                if (flashpointActiveLocal != null)
                {
                    UnityEngine.Object.Destroy(flashpointActiveLocal);
                    flashpointActiveLocal = null;
                }
            }
        }

        public void SetFlashpointMiniCampaign(bool state)
        {
            if (state)
            {
                if (flashpointMiniCampaignLocal == null)
                    flashpointMiniCampaignLocal = UnityEngine.Object.Instantiate(flashpointMiniCampaignObj, gameObject.transform, false);
            }
            else
            {
                if (flashpointMiniCampaignLocal != null)
                {
                    UnityEngine.Object.Destroy(flashpointMiniCampaignLocal);
                    flashpointMiniCampaignLocal = null;
                }
            }
        }

        /// <summary>
        /// Always destroys the previous capital icon first, then creates the prefab whose case
        /// matches faction.Name. Any other name leaves no icon and the star as it was; a match
        /// hides the star.
        /// </summary>
        public void SetFactionCapital(FactionValue faction)
        {

            // destroy any existing
            if (currentFactionObj != null)
            {
                currentFactionObj.SetActive(false);
                UnityEngine.Object.Destroy(currentFactionObj);
                currentFactionObj = null;
            }

            bool foundFaction = false;
            switch (faction.Name)
            {
                case "Steiner":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionSteinerObj, gameObject.transform, false);
                    break;

                case "Kurita":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionKuritaObj, gameObject.transform, false);
                    break;

                case "Davion":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionDavionObj, gameObject.transform, false);
                    break;

                case "Marik":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionMarikObj, gameObject.transform, false);
                    break;

                case "Liao":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionLiaoObj, gameObject.transform, false);
                    break;

                case "MagistracyOfCanopus":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionMagistracyObj, gameObject.transform, false);
                    break;

                case "TaurianConcordat":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionTaurianObj, gameObject.transform, false);
                    break;

                case "AuriganPirates":
                    foundFaction = true;
                    currentFactionObj = UnityEngine.Object.Instantiate(factionPiratesObj, gameObject.transform, false);
                    break;
            }


            if (foundFaction)
            {
                SetStarVisibility(false);
            }
        }

        public void SetBlackMarket(bool state)
        {

            // Hiding destroys the instance without touching the star; only showing changes star
            // visibility.
            if (!state)
            {
                if (currentBlackMarketObj != null)
                {
                    currentBlackMarketObj.SetActive(false);
                    UnityEngine.Object.Destroy(currentBlackMarketObj);
                    currentBlackMarketObj = null;
                }
            }
            else
            {
                if (currentBlackMarketObj == null)
                {
                    currentBlackMarketObj = UnityEngine.Object.Instantiate(blackMarketObj, gameObject.transform, false);
                }
            }

            if (state)
            {
                SetStarVisibility(false);
            }
        }

        /// <summary>
        /// Only records the biome and picks a prefab; nothing is created until
        /// ShowCurrentHighlightedObject. A real biome clears the store filter, while UNDEFINED and
        /// generic return early with no prefab and leave priorityStoreFilter unchanged.
        /// </summary>
        public void SetBiome(Biome.BIOMESKIN theBiome)
        {
            currentlyShowingBiome = theBiome;
          
            switch (theBiome)
            {
                case Biome.BIOMESKIN.martianVacuum:
                    highlightObjSelected = biome_VacuumPartialObj;
                    break;
                case Biome.BIOMESKIN.lunarVacuum:
                    highlightObjSelected = biome_VacuumObj;
                    break;
                case Biome.BIOMESKIN.desertParched:
                case Biome.BIOMESKIN.badlandsParched:
                    highlightObjSelected = biome_HeatedObj;
                    break;
                case Biome.BIOMESKIN.highlandsSpring:
                case Biome.BIOMESKIN.highlandsFall:
                case Biome.BIOMESKIN.lowlandsSpring:
                case Biome.BIOMESKIN.lowlandsFall:
                case Biome.BIOMESKIN.lowlandsCoastal:
                    highlightObjSelected = biome_NormalObj;
                    break;
                case Biome.BIOMESKIN.jungleTropical:
                    highlightObjSelected = biome_TropicalObj;
                    break;
                case Biome.BIOMESKIN.polarFrozen:
                    highlightObjSelected = biome_PolarObj;
                    break;
                case Biome.BIOMESKIN.tundraFrozen:
                    highlightObjSelected = biome_CooledObj;
                    break;
                case Biome.BIOMESKIN.urbanHighTech:
                    highlightObjSelected = biome_UrbanObj;
                    break;
                case Biome.BIOMESKIN.UNDEFINED:
                case Biome.BIOMESKIN.generic:
                    highlightObjSelected = null;
                    return;
            }

            priorityStoreFilter = null;

        }

        

        /// <summary>
        /// Replaces the prefab choice but leaves currentlyShowingBiome as it was, so a biome set
        /// earlier still hides the star in ShowCurrentHighlightedObject.
        /// </summary>
        public void SetStore(string store)
        {
            priorityStoreFilter = store;

            if (!String.IsNullOrEmpty(priorityStoreFilter))
            {
                highlightObjSelected = store_PriorityObj;
            }
            else
            {
                highlightObjSelected = null;
            }
            
        }



        /// <summary>
        /// Destroys the previous highlight instance and creates one from the chosen prefab. The
        /// star is hidden when a store filter or a real biome is in effect; otherwise its
        /// visibility is left as it was.
        /// </summary>
        public void ShowCurrentHighlightedObject()
        {
            if (currentHighlightObj != null)
            {
                UnityEngine.Object.Destroy(currentHighlightObj);
                currentHighlightObj = null;
            }
            
            if (highlightObjSelected != null)
            {
                currentHighlightObj = UnityEngine.Object.Instantiate(highlightObjSelected, gameObject.transform, false);
            }

            if (!String.IsNullOrEmpty(priorityStoreFilter) || 
                (currentlyShowingBiome != Biome.BIOMESKIN.UNDEFINED && currentlyShowingBiome!= Biome.BIOMESKIN.generic))
            {
                starInner.gameObject.SetActive(false);
                starInnerUnvisited.gameObject.SetActive(false);
            }


        }

        // animate opening
        public void Selected()
        {
            // Stopping first keeps two routines from writing the ring transform at once.
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
            }

            activeCoroutine = SelectRoutine();
            StartCoroutine(activeCoroutine);
        }

        // animate closing
        public void Deselected()
        {
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
            }

            activeCoroutine = DeselectRoutine();
            StartCoroutine(activeCoroutine);
        }

        /// <summary>
        /// Eases from the ring's current scale and z angle to the target and to 0 over 0.2 s.
        /// Example: at t = 0.1 s fpos is 0.5, and SmoothStep keeps it at 0.5, so a ring going from
        /// 6 to 4 is at scale 5 and half its angle.
        /// </summary>
        private IEnumerator DeselectRoutine()
        {
            IsSelected = false;

            var scale = starOuter.transform.localScale;
            var angle = starOuter.transform.localEulerAngles;

            float startTime = Time.time;
            float endTime = startTime + travelDuration / 8f;
            float t = startTime;

            var targetScale = deselectedScale;
            
            // Visited systems keep a visible ring at rest; unvisited ones shrink it to nothing.
            if (beenVisited)
            {
                targetScale = visitedScale;
            }
           
            while (t < endTime)
            {
                float fpos = (t - startTime) / (travelDuration / 8f);
                fpos = Mathf.SmoothStep(0f, 1f, fpos);
                float tmpScaleVal = Mathf.Lerp(scale.x, targetScale, fpos);
                float tmpAngle = Mathf.Lerp(angle.z, 0F, fpos);

                starOuter.transform.localScale = new Vector3(tmpScaleVal, tmpScaleVal, tmpScaleVal);
                starOuter.transform.localEulerAngles = new Vector3(0F, 0F, tmpAngle);

                // Time is advanced by frame deltas, so the loop ends on the first frame where the
                // summed time reaches endTime.
                t += Time.deltaTime;
                yield return null;
            }

            // The loop usually exits before fpos reaches 1, so the final values are set exactly
            // here.
            starOuter.transform.localScale = new Vector3(targetScale, targetScale, targetScale);
            starOuter.transform.localEulerAngles = new Vector3(0F, 0F, 0F);

            // Cleared so the next Selected or Deselected call has nothing to stop.
            activeCoroutine = null;
        }

        /// <summary>
        /// Same timing as DeselectRoutine, but it drives the ring to scale 6 and a 90 degree z
        /// rotation; IsSelected becomes true at once, before the animation runs.
        /// </summary>
        private IEnumerator SelectRoutine()
        {

            IsSelected = true;

            var scale = starOuter.transform.localScale;
            var angle = starOuter.transform.localEulerAngles;

            float startTime = Time.time;
            float endTime = startTime + travelDuration / 8f;
            float t = startTime;

            while (t < endTime)
            {
                float fpos = (t - startTime) / (travelDuration / 8f);
                fpos = Mathf.SmoothStep(0f, 1f, fpos);
                float tmpScaleVal = Mathf.Lerp(scale.x, selectedScale, fpos);
                float tmpAngle = Mathf.Lerp(angle.z, 90, fpos);

                starOuter.transform.localScale = new Vector3(tmpScaleVal, tmpScaleVal, tmpScaleVal);
                starOuter.transform.localEulerAngles = new Vector3(0F, 0F, tmpAngle);

                t += Time.deltaTime;
                yield return null;
            }

            starOuter.transform.localScale = new Vector3(selectedScale, selectedScale, selectedScale);
            starOuter.transform.localEulerAngles = new Vector3(0F, 0F, 90);

            activeCoroutine = null;
        }

        #endregion
    }

}
