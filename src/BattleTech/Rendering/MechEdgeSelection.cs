/*
 * Drives a mech's selection highlight by pushing three shader values (team ID, intensity and
 * alpha) through a PropertyBlockManager and by mirroring the building and selected flags onto a
 * UICreep component. OnEnable sets things up first: it finds or adds the creep and the property
 * manager, builds the three property settings, and fits a pivot-centred box around the cached
 * renderers. The later setters change one setting's float and then call UpdateProperties to apply
 * it. When the manager holds skinned renderers, OnEnable adds the settings; otherwise SetHighlight
 * adds or removes them.
 */
using UnityEngine;
using BattleTech.Rendering.UI;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class MechEdgeSelection : MonoBehaviour
    {
        PropertyBlockManager.PropertySetting propertySettingID;
        PropertyBlockManager.PropertySetting propertySettingIntensity;
        PropertyBlockManager.PropertySetting propertySettingAlpha;
        [SerializeField]
        PropertyBlockManager propertyManager;

        static class Uniforms
        {
            internal static readonly int _BT_GlobalHighlight = Shader.PropertyToID("_BT_GlobalHighlight");
        }

        /// <summary>
        /// Indexed by team. The salt added later lies in 0.015 to 0.249, so a salted ID stays
        /// inside its own quarter band. For example, Ally 0.25 plus 0.1 gives 0.35, which is below
        /// the Enemy base of 0.5.
        /// </summary>
        static float[] teamIDValues = new float[] { 0f, 0.25f, 0.5f, 0.75f };
        Bounds mechBounds; 
        /// <summary>
        /// A salt of -1 means no salt has been drawn yet, and SetTeam checks for it.
        /// </summary>
        float intensity = 0.2f, alpha = 1f, salt = -1f;
        int teamIndex = -1;
        const float lightScale = 3f;
        static bool globalHighlight = false;

        public bool sceneInstancesBaked;

        
        bool _isBuilding;
        bool _isSelected;

        /// <summary>
        /// Both flag setters write straight to creep, so creep must already be assigned by OnEnable
        /// or AddCreep, or the write hits a null reference.
        /// </summary>
        public bool isBuilding
        {
            get => _isBuilding;
            set
            {
                _isBuilding = value;
                creep.isBuilding = _isBuilding;
            }
        }
        public bool isSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                creep.isSelected = _isSelected;
            }
        }

        public UICreep creep;
        /// <summary>
        /// Adds a UICreep only when none is held, so repeated calls return the same component.
        /// </summary>
        public UICreep AddCreep()
        {
            if (creep == null)
            {
                creep = gameObject.AddComponent<UICreep>();
            }
            return creep;
        }

        public float Intensity
        {
            get { return intensity; }
            set { intensity = value; SetHighlight(intensity); }
        }

        public float Alpha
        {
            get { return alpha; }
            set { alpha = value; SetHighlightAlpha(alpha); }
        }

        /// <summary>Team bands in teamIDValues order, from the local player's point of view.</summary>
        public enum PlayerTeam
        {
            Player,
            Ally,
            Enemy,
            Other
        }

        public void SetTeam(PlayerTeam team)
        {
            SetTeam((int)team);
        }

        /// <summary>
        /// val must be 0 to 3, or the teamIDValues lookup throws. For example, Enemy (2) with a
        /// salt of 0.1 gives an ID of 0.6.
        /// </summary>
        public void SetTeam(int val)
        {
            if (salt == -1f)
            {
                salt = Random.Range(0.015f, 0.249f);
            }
            propertySettingID.PropertyFloat = teamIDValues[val] + salt;
            teamIndex = val;
            propertyManager.UpdateProperties();
        }

        /// <summary>
        /// For managers without skinned renderers, a zero intensity removes all three settings and
        /// any other value adds them. In both cases the intensity float is then set and applied.
        /// </summary>
        void SetHighlight(float val)
        {
            if (!propertyManager.ContainsSkinnedRenderers)
            {
                if (val == 0)
                {
                    propertyManager.RemoveProperty(ref propertySettingID);
                    propertyManager.RemoveProperty(ref propertySettingIntensity);
                    propertyManager.RemoveProperty(ref propertySettingAlpha);
                }
                else
                {
                    propertyManager.AddProperty(ref propertySettingID);
                    propertyManager.AddProperty(ref propertySettingIntensity);
                    propertyManager.AddProperty(ref propertySettingAlpha);
                }
            }
            propertySettingIntensity.PropertyFloat = val;
            propertyManager.UpdateProperties();
        }

        void SetHighlightAlpha (float alpha)
        {
            propertySettingAlpha.PropertyFloat = alpha;
            propertyManager.UpdateProperties();
        }

        /// <summary>
        /// Requires creep to be assigned, so it must be called after OnEnable or AddCreep.
        /// </summary>
        public void RefreshCache(bool useBakedRenderers = false)
        {
            creep.useBakedRenderers = useBakedRenderers;
            creep.RefreshCache();
        }

        void OnEnable()
        {
            // A new salt is drawn on every enable, so a team set afterwards gets a new offset
            // within its band.
            salt = Random.Range(0.015f, 0.249f);   

            if (creep == null)
                creep = gameObject.AddComponent<UICreep>();

            // Looks in children first. A manager is added on this object only if none is found.
            if (propertyManager == null)
                propertyManager = gameObject.GetComponentInChildren<PropertyBlockManager>();

            if (propertyManager == null)
                propertyManager = gameObject.AddComponent<PropertyBlockManager>();
 
            // A teamIndex of -1 means no team has been set yet, so the ID starts at 0.
            propertySettingID = new PropertyBlockManager.PropertySetting("_SelectedID", teamIndex >= 0 ? teamIDValues[teamIndex] + salt : 0);
            propertySettingIntensity = new PropertyBlockManager.PropertySetting("_SelectedIntensity", intensity);
            propertySettingAlpha = new PropertyBlockManager.PropertySetting("_Alpha", alpha);
            
            // Skinned setups get their settings added once here, because SetHighlight skips adding
            // and removing for them.
            if (propertyManager.ContainsSkinnedRenderers)
            {
                propertyManager.AddProperty(ref propertySettingID);
                propertyManager.AddProperty(ref propertySettingIntensity);
                propertyManager.AddProperty(ref propertySettingAlpha);
            }
            propertyManager.UpdateProperties();

            // Convert.ToSingle turns the shared static flag into 1 or 0 for the global shader
            // float.
            Shader.SetGlobalFloat(Uniforms._BT_GlobalHighlight, System.Convert.ToSingle(globalHighlight));

            // get all renderers in the heirarchy and expand the bounds to fit them. Limits the possiblity of halo awkwardness especially with augmented mechs
            mechBounds = new Bounds(gameObject.transform.position, Vector3.zero);
            // The box starts with zero size at the pivot, so the pivot stays inside it even when
            // both caches are null.
            MeshRenderer[] rendererArray = propertyManager.MeshRendererCache;
            if (rendererArray != null)
            { 
                for (int i = 0; i < rendererArray.Length; i++)
                {
                    mechBounds.Encapsulate(rendererArray[i].bounds);
                }
            }
            SkinnedMeshRenderer[] skinnedArray = propertyManager.SkinnedRendererCache;
            if (skinnedArray != null)
            {
                for (int i = 0; i < skinnedArray.Length; i++)
                {
                    mechBounds.Encapsulate(skinnedArray[i].bounds);
                }
            }           
            // Encapsulate may shift the centre toward the parts. The extents grow to the farthest
            // part on each side of the pivot, so that the box centred on the pivot still holds them.
            mechBounds.extents = Vector3.Max(mechBounds.max - gameObject.transform.position, gameObject.transform.position - mechBounds.min);
            // With the pivot at x = 0 and parts spanning -1 to 3, the x extent becomes 3, so the
            // box recentred here spans -3 to 3.
            mechBounds.center = gameObject.transform.position;            
        }
    }
}
