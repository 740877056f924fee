/*
 * Holds every parameter of one pilot portrait: six face-shape blend weights, mesh and texture
 * indices, small slider offsets and colour swatches. Randomize fills these in a set order, because
 * skin colour depends on the dominant blend weight and beard choice depends on headMesh. Swatch
 * objects are not serialised directly: ToJSON briefly writes their names into private id fields,
 * FromJSON reads those names back, and LoadColorSwatchesById must then turn them into swatches.
 * RenderPortrait asks the data manager's PortraitManager for textures keyed by Description.Id, and
 * IsRendered checks that cache.
 */
using fastJSON;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BattleTech.Portraits
{
    /// <summary>
    /// Implements IJsonTemplated through ToJSON, FromJSON and GenerateJSONTemplate.
    /// </summary>
    [Serializable]
    public class PortraitSettings : IJsonTemplated
    {
        /// <summary>
        /// Compared with customPortraitSaveVersion in UpdateAfterLoadFromSave; portraits whose
        /// stored version is 0 are migrated to this value.
        /// </summary>
        private const int CURRENT_CUSTOM_PORTRAIT_SAVE_VERSION = 1;

        /// <summary>
        /// The numeric values are not the weight indices; weights are indexed in faceShapes order,
        /// where MIDEAST comes before PACIFICISLANDER.
        /// </summary>
        public enum BlendNames
        {
            AFRICAN = 0,
            ASIAN = 1,
            CAUCASIAN = 2,
            HISPANIC = 3,
            PACIFICISLANDER = 4,
            MIDEAST = 5
        }

        /// <summary>
        /// Half-widths of symmetric slider ranges, used both by the Range attributes below and by
        /// RandomizeControllers, so jawWidth for example stays within -0.1 to 0.1.
        /// </summary>
        internal static class SliderRanges
        {
            internal const float browOffsetYRange = 0.007f;
            internal const float browOffsetZRange = 0.007f;
            internal const float noseBridgeScaleRange = 0.2f;
            internal const float noseTipScaleRange = 0.3f;
            internal const float chinScaleRange = 0.2f;
            internal const float cheekOffsetYRange = 0.005f;
            internal const float eyeWidthRange = 0.05f;
            internal const float jawWidthRange = 0.1f;
        }

        #region Configuration
        /// <summary>
        /// Maps a weights index to a face shape, so weights[4] means MIDEAST (enum value 5) and
        /// weights[5] means PACIFICISLANDER (enum value 4). GetDominantTag relies on this order.
        /// </summary>
        [JsonIgnore]
        public static readonly BlendNames[] faceShapes = { BlendNames.AFRICAN, BlendNames.ASIAN, BlendNames.CAUCASIAN, BlendNames.HISPANIC, BlendNames.MIDEAST, BlendNames.PACIFICISLANDER };

        /// <summary>
        /// Owns the identifier; ID, IsCustom, IsRendered and the error logs dereference it, so it
        /// must be set (by Randomize, SetDescription or deserialisation) before those are used.
        /// </summary>
        public BaseDescriptionDef Description { get; set; }

        /// <summary>
        /// The private setter is used only by BecomeCustom to give the portrait a new identifier.
        /// </summary>
        public string ID
        {
            get
            {
                return Description.Id;
            }
            private set
            {
                Description.SetID(value);
            }
        }

        /// <summary>
        /// Derived from headMesh with fixed thresholds: 0.4 or less is Male, above 0.6 is Female,
        /// and anything in between, such as 0.5, is NonBinary. Randomize's middle bucket of 0.25 to
        /// 0.75 can therefore still give Male (0.3) or Female (0.7).
        /// </summary>
        public Gender Gender
        {
            get
            {
                if (headMesh <= 0.4f)
                {
                    return BattleTech.Gender.Male;
                }
                else if (headMesh > 0.6f)
                {
                    return BattleTech.Gender.Female;
                }
                else
                {
                    return BattleTech.Gender.NonBinary;
                }
            }
        }

        /// <summary>
        /// Ages 55 and over match only complexion 4 or 13. Younger ages match every other
        /// complexion, so each complexion suits exactly one of the two age groups.
        /// </summary>
        public bool MatchesAge(int age)
        {
            if (age >= 55)
            {
                return complexionTex == 4 || complexionTex == 13;
            }
            else
            {
                return complexionTex != 4 && complexionTex != 13;
            }
        }

        /// <summary>
        /// Each swatch set is loaded from Resources on first access and cached in a static shared
        /// by all instances. Resources.LoadAll returns an empty array rather than null when nothing
        /// is found, so an empty set is not reloaded.
        /// </summary>
        private static BattleTech.Rendering.MechCustomization.ColorSwatch[] _skinSwatches;
        public static BattleTech.Rendering.MechCustomization.ColorSwatch[] skinSwatches
        {
            get
            {
                if (_skinSwatches == null)
                {
                    _skinSwatches = Resources.LoadAll<BattleTech.Rendering.MechCustomization.ColorSwatch>("Swatches/PortraitSwatches/SkinSwatches");
                }
                return _skinSwatches;
            }
        }
        private static BattleTech.Rendering.MechCustomization.ColorSwatch[] _eyeSwatches;
        public static BattleTech.Rendering.MechCustomization.ColorSwatch[] eyeSwatches
        {
            get
            {
                if (_eyeSwatches == null)
                {
                    _eyeSwatches = Resources.LoadAll<BattleTech.Rendering.MechCustomization.ColorSwatch>("Swatches/PortraitSwatches/EyeSwatches");
                }
                return _eyeSwatches;
            }
        }
        private static BattleTech.Rendering.MechCustomization.ColorSwatch[] _hairSwatches;
        public static BattleTech.Rendering.MechCustomization.ColorSwatch[] hairSwatches
        {
            get
            {
                if (_hairSwatches == null)
                {
                    _hairSwatches = Resources.LoadAll<BattleTech.Rendering.MechCustomization.ColorSwatch>("Swatches/PortraitSwatches/HairSwatches");
                }
                return _hairSwatches;
            }
        }
        private static BattleTech.Rendering.MechCustomization.ColorSwatch[] _tattooSwatches;
        public static BattleTech.Rendering.MechCustomization.ColorSwatch[] tattooSwatches
        {
            get
            {
                if (_tattooSwatches == null)
                {
                    _tattooSwatches = Resources.LoadAll<BattleTech.Rendering.MechCustomization.ColorSwatch>("Swatches/PortraitSwatches/TattooSwatches");
                }
                return _tattooSwatches;
            }
        }
        /// <summary>
        /// Lip swatches are also sorted by name, which makes index 0 a fixed default.
        /// RandomizeColors uses it, and so does the fallback in LoadColorSwatchesById.
        /// </summary>
        private static BattleTech.Rendering.MechCustomization.ColorSwatch[] _lipSwatches;
        public static BattleTech.Rendering.MechCustomization.ColorSwatch[] lipSwatches
        {
            get
            {
                if (_lipSwatches == null)
                {
                    _lipSwatches = Resources.LoadAll<BattleTech.Rendering.MechCustomization.ColorSwatch>("Swatches/PortraitSwatches/LipSwatches");
                    _lipSwatches = _lipSwatches.OrderBy(swatch => swatch.name).ToArray();
                }
                return _lipSwatches;
            }
        }

        /// <summary>
        /// One weight per faceShapes entry. After RandomizeBlendShapes the six values are
        /// percentages that sum to 100.
        /// </summary>
        [Range(0, 200)] public float[] weights = new float[6];
        public Color backgroundColor;

        // BLEND SHAPES
        [Range(0.0f, 1.0f)] public float headMesh;
        /// <summary>
        /// Each count constant sets the exclusive upper bound for random picks, and count minus one
        /// is the inclusive Range limit for the matching index.
        /// </summary>
        public const int numHairMeshes = 22;
        [Range(0, numHairMeshes - 1)] public int hairMesh;
        public const int numBeardMeshes = 13;
        [Range(0, numBeardMeshes - 1)] public int beardMesh;
        public const int numSuitMeshes = 12;
        [Range(0, numSuitMeshes - 1)] public int suitMesh;
        public const int numScars = 17;
        [Range(0, numScars - 1)] public int scar;
        public const int numLightRigs = 6;
        [Range(0, numLightRigs - 1)] public int lightRig;

        public const int numCameraPositions = 5;
        [Range(0, numCameraPositions - 1)] public int cameraPosition;

        // CONTROLLERS
        [JsonIgnore]
        public BattleTech.Rendering.MechCustomization.ColorSwatch skinTone;
        /// <summary>
        /// These name fields are filled by ToJSON only while it serialises, read back by FromJSON,
        /// and cleared once LoadColorSwatchesById resolves them.
        /// </summary>
        [JsonSerialized]
        private string skinToneId;
        /// <summary>
        /// Each swatch field is paired with a private name field. Only the name goes into JSON; the
        /// swatch object is recovered from it by LoadColorSwatchesById.
        /// </summary>
        [JsonIgnore]
        public BattleTech.Rendering.MechCustomization.ColorSwatch eyeColor;
        [JsonSerialized]
        private string eyeColorId;
        [JsonIgnore]
        public BattleTech.Rendering.MechCustomization.ColorSwatch hairRoot;
        [JsonSerialized]
        private string hairRootId;
        [JsonIgnore]
        public BattleTech.Rendering.MechCustomization.ColorSwatch hairTip;
        [JsonSerialized]
        private string hairTipId;
        [JsonIgnore]
        public BattleTech.Rendering.MechCustomization.ColorSwatch tattooColor;
        [JsonSerialized]
        private string tattooColorId;
        [JsonIgnore]
        public BattleTech.Rendering.MechCustomization.ColorSwatch lipColor;
        [JsonSerialized]
        private string lipColorId;

        public const int numComplexionTexes = 6;
        [Range(0, numComplexionTexes - 1)] public int complexionTex;
        public const int numEyebrowTexes = 12;
        [Range(0, numEyebrowTexes - 1)] public int eyebrowTex;
        public const int numDecorationTexes = 12;
        [Range(0, numDecorationTexes - 1)] public int tattooTex;
        /// <summary>
        /// Separate from tattooTex, which indexes decoration textures. Randomize picks this from 0
        /// to 17, with 0 also used when no tattoo is chosen.
        /// </summary>
        public const int numActualTattooTexes = 21;
        [Range(0, numActualTattooTexes - 1)] public int actualTattooTex;
        /// <summary>
        /// Offsets and scales are stored as signed deltas bounded by the matching SliderRanges
        /// half-width.
        /// </summary>
        [Range(-SliderRanges.browOffsetYRange, SliderRanges.browOffsetYRange)]  public float browOffsetY;
        [Range(-SliderRanges.browOffsetZRange, SliderRanges.browOffsetZRange)]  public float browOffsetZ;
        [Range(-SliderRanges.noseBridgeScaleRange, SliderRanges.noseBridgeScaleRange)]  public float noseBridgeScale;
        [Range(-SliderRanges.noseTipScaleRange, SliderRanges.noseTipScaleRange)]  public float noseTipScale;
        [Range(-SliderRanges.chinScaleRange, SliderRanges.chinScaleRange)]  public float chinScale;
        [Range(-SliderRanges.cheekOffsetYRange, SliderRanges.cheekOffsetYRange)]  public float cheekOffsetY;
        [Range(-SliderRanges.eyeWidthRange, SliderRanges.eyeWidthRange)]  public float eyeWidth;
        [Range(-SliderRanges.jawWidthRange, SliderRanges.jawWidthRange)]  public float jawWidth;

        // animation controls
        public const int numExpressions = 12;
        [Range(0, numExpressions - 1)] public int animation;
        public bool isCommander = false;

        /// <summary>
        /// Stays 0 for portraits saved before versioning existed, because that is the int default
        /// when the field is absent; BecomeCustom and UpdateAfterLoadFromSave set it to 1.
        /// </summary>
        [JsonSerialized]
        private int customPortraitSaveVersion;

        #endregion

        #region Methods
        /// <summary>
        /// Leaves every field at its default, including a null Description, so ID and IsCustom
        /// throw NullReferenceException until a description is assigned.
        /// </summary>
        public PortraitSettings()
        {

        }

        /// <summary>
        /// A random portrait also receives the "Random" description from Randomize.
        /// </summary>
        public PortraitSettings(bool random)
        {
            if (random)
            {
                Randomize(false);
            }
        }

        /// <summary>
        /// Identifies user-made portraits by the prefix that PortraitManager's unique IDs carry.
        /// </summary>
        public bool IsCustom()
        {
            return ID.StartsWith("CustomPortrait_1_2_ID_");
        }

        /// <summary>
        /// Idempotent: a portrait that is already custom keeps its ID. Otherwise it stamps the
        /// current save version and takes the next unique ID from PortraitManager.
        /// </summary>
        public void BecomeCustom()
        {
            if (IsCustom())
            {
                return;
            }

            customPortraitSaveVersion = CURRENT_CUSTOM_PORTRAIT_SAVE_VERSION;
            ID = PortraitManager.GetNextUniqueCustomPortraitID();
        }

        /// <summary>
        /// Only version 0 is migrated; any other mismatching version is left as it is. The version
        /// is stamped before BecomeCustom, so it is updated even when the ID already has the custom
        /// prefix.
        /// </summary>
        public void UpdateAfterLoadFromSave()
        {
            if (CURRENT_CUSTOM_PORTRAIT_SAVE_VERSION == customPortraitSaveVersion)
            {
                // No changes to this version
            }
            else if (customPortraitSaveVersion == 0)
            {
                // Version 1 forced unique identifiers for user created portraits
                customPortraitSaveVersion = CURRENT_CUSTOM_PORTRAIT_SAVE_VERSION;
                BecomeCustom();
            }
        }

        /// <summary>
        /// Shallow copy: the clone shares the weights array, the Description object and the swatch
        /// references with the original. Replace the weights array rather than editing it in place
        /// if the two must differ.
        /// </summary>
        public PortraitSettings Copy()
        {
            return (PortraitSettings)MemberwiseClone();
        }

        /// <summary>
        /// Rebuilds a missing or wrongly sized array first. One random index draws 0.4 to 0.7 of a
        /// budget of 2.0. The other indices then each take a random share of what is left, and all
        /// raw values are scaled by 200 and then normalised to percentages. Example: dominant 0.5
        /// gives raw 100 and leaves 1.5; the others draw 0.9, 0.3, 0.2, 0.05 and 0.05, giving raw
        /// 180, 60, 40, 10 and 10. The total is 400, so the result is 25, 45, 15, 10, 2.5 and 2.5.
        /// The chosen index need not end up the largest.
        /// </summary>
        private void RandomizeBlendShapes()
        {
            if (weights == null || weights.Length != 6)
            {
                weights = new float[6];
            }

            int i;
            int dominantIndex = UnityEngine.Random.Range(0, weights.Length);
            float sum = 2.0f;
            float setDominant = UnityEngine.Random.Range(0.4f, 0.7f);
            sum -= setDominant; // spend some of sum on the setDominant
            weights[dominantIndex] = setDominant * 200.0f; // lets give it a boost so it has a dominant weight
            for (i = 0; i < weights.Length; ++i)
            {
                if (i != dominantIndex)
                {
                    float weight = UnityEngine.Random.Range(0.0f, sum);
                    weights[i] = weight * 200.0f;
                    sum -= weight;
                }
            }

            // The total is at least 80 because the dominant raw weight is at least 0.4 × 200, so
            // the division below never divides by zero.
            float total = 0f;
            for (i = 0; i < weights.Length; ++i)
            {
                total += weights[i];
            }

            for (i = 0; i < weights.Length; ++i)
            {
                weights[i] /= total;
                weights[i] *= 100.0f;
            }
        }

        /// <summary>
        /// Returns the lowercased faceShapes name of the largest weight, keeping the earliest index
        /// on ties; index 4 gives "mideast", for example. RandomizeColors uses this as the skin
        /// swatch tag, so weights must already be filled.
        /// </summary>
        private string GetDominantTag()
        {
            int idx = 0;
            float total = weights[0];
            for (int i = 1; i < weights.Length; ++i)
            {
                if (weights[i] > total)
                {
                    idx = i;
                    total = weights[i];
                }
            }
            return faceShapes[idx].ToString().ToLower();
        }

        /// <summary>
        /// Keeps the order of the source array and returns an empty list when no swatch carries the
        /// tag.
        /// </summary>
        public static List<BattleTech.Rendering.MechCustomization.ColorSwatch> SwatchesWithTag(string tag, BattleTech.Rendering.MechCustomization.ColorSwatch[] swatchArray)
        {
            List<BattleTech.Rendering.MechCustomization.ColorSwatch> swatches = new List<BattleTech.Rendering.MechCustomization.ColorSwatch>();
            for (int i = 0; i < swatchArray.Length; ++i)
            {
                if (swatchArray[i].swatchTags.Contains(tag))
                {
                    swatches.Add(swatchArray[i]);
                }
            }
            return swatches;
        }

        /// <summary>
        /// Random.Range with int arguments excludes its upper bound, so the pick is uniform over
        /// the matches. If nothing matches, index 0 of an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private BattleTech.Rendering.MechCustomization.ColorSwatch GetRandomSwatch(string tag, BattleTech.Rendering.MechCustomization.ColorSwatch[] swatchArray)
        {
            List<BattleTech.Rendering.MechCustomization.ColorSwatch> swatches = SwatchesWithTag(tag, swatchArray);
            int idx = Random.Range(0, swatches.Count);
            return swatches[idx];
        }

        /// <summary>
        /// Each slider draws uniformly from -1 to 1 and is scaled by its half-width. For example,
        /// 0.5 × 0.3 gives a noseTipScale of 0.15, which stays inside its Range.
        /// </summary>
        private void RandomizeControllers()
        {
            browOffsetY = Random.Range(-1f, 1f) * SliderRanges.browOffsetYRange;
            browOffsetZ = Random.Range(-1f, 1f) * SliderRanges.browOffsetZRange;
            noseBridgeScale = Random.Range(-1f, 1f) * SliderRanges.noseBridgeScaleRange;
            noseTipScale = Random.Range(-1f, 1f) * SliderRanges.noseTipScaleRange;
            chinScale = Random.Range(-1f, 1f) * SliderRanges.chinScaleRange;
            cheekOffsetY = Random.Range(-1f, 1f) * SliderRanges.cheekOffsetYRange;
            eyeWidth = Random.Range(-1f, 1f) * SliderRanges.eyeWidthRange;
            jawWidth = Random.Range(-1f, 1f) * SliderRanges.jawWidthRange;
        }

        /// <summary>
        /// Skin tone follows the dominant face shape, so this must run after RandomizeBlendShapes.
        /// Hair root is limited to swatches tagged "hair_natural".
        /// </summary>
        private void RandomizeColors()
        {
            skinTone = GetRandomSwatch(GetDominantTag(), skinSwatches);

            hairRoot = GetRandomSwatch("hair_natural", hairSwatches);

            {
                bool dyed = Random.Range(0f, 1f) < 0.3f;
                dyed = false;
                if (dyed)
                {
                    hairTip = GetRandomSwatch("hair_dyed", hairSwatches);
                }
                else
                {
                    hairTip = hairRoot; // same as native
                }
            }

            // Eye and tattoo colours are picked uniformly from all swatches in their set, and lips
            // always take the first swatch by name.
            eyeColor = eyeSwatches[Random.Range(0, eyeSwatches.Length)];

            tattooColor = tattooSwatches[Random.Range(0, tattooSwatches.Length)];

            lipColor = lipSwatches[0];

            lightRig = Random.Range(0, numLightRigs);
        }

        /// <summary>
        /// Uses only the first 6 of the 12 eyebrow textures and leaves out the last 4 hair meshes,
        /// so hair is 0 to 17. A beard from 0 to 7 is picked only when headMesh is below 0.25;
        /// otherwise beardMesh is 0. headMesh must therefore already be set.
        /// </summary>
        private void RandomizeTextures()
        {
            complexionTex = Random.Range(0, numComplexionTexes);
            eyebrowTex = Random.Range(0, 6);

            hairMesh = Random.Range(0, numHairMeshes - 4); // The last 4 are bald
            if (headMesh < 0.25)
            {
                beardMesh = Random.Range(0, numBeardMeshes - 5);
            }
            else
            {
                beardMesh = 0;
            }

            tattooTex = Random.Range(0, numDecorationTexes);

            cameraPosition = Random.Range(0, numCameraPositions);
        }

        /// <summary>
        /// Call after FromJSON. Each non-empty name is looked up by swatch name; a miss logs an
        /// error and falls back to the set's first swatch. The name is then cleared so later ToJSON
        /// calls read the live swatch. An empty name leaves the current swatch unchanged, and an
        /// empty swatch set makes the fallback throw.
        /// </summary>
        public void LoadColorSwatchesById()
        {
            if (!string.IsNullOrEmpty(eyeColorId))
            {
                eyeColor = eyeSwatches.FirstOrDefault(x => x.name == eyeColorId);
                if (eyeColor == null)
                {
                    Debug.LogError($"Portrait Settings {Description.Id} could not find Eye Color {eyeColorId}. Falling back to {eyeSwatches[0].name}");
                    eyeColor = eyeSwatches[0];
                }
                eyeColorId = null;
            }

            if (!string.IsNullOrEmpty(skinToneId))
            {
                skinTone = skinSwatches.FirstOrDefault(x => x.name == skinToneId);
                if (skinTone == null)
                {
                    Debug.LogError($"Portrait Settings {Description.Id} could not find Skin Color {skinToneId}. Falling back to {skinSwatches[0].name}");
                    skinTone = skinSwatches[0];
                }
                skinToneId = null;
            }

            if (!string.IsNullOrEmpty(hairRootId))
            {
                hairRoot = hairSwatches.FirstOrDefault(x => x.name == hairRootId);
                if (hairRoot == null)
                {
                    Debug.LogError($"Portrait Settings {Description.Id} could not find Hair Root Color {hairRootId}. Falling back to {hairSwatches[0].name}");
                    hairRoot = hairSwatches[0];
                }
                hairRootId = null;
            }

            if (!string.IsNullOrEmpty(hairTipId))
            {
                hairTip = hairSwatches.FirstOrDefault(x => x.name == hairTipId);
                if (hairTip == null)
                {
                    Debug.LogError($"Portrait Settings {Description.Id} could not find Hair Tip Color {hairTipId}. Falling back to {hairSwatches[0].name}");
                    hairTip = hairSwatches[0];
                }
                hairTipId = null;
            }

            if (!string.IsNullOrEmpty(tattooColorId))
            {
                tattooColor = tattooSwatches.FirstOrDefault(x => x.name == tattooColorId);
                if (tattooColor == null)
                {
                    Debug.LogError($"Portrait Settings {Description.Id} could not find Tattoo Color {tattooColorId}. Falling back to {tattooSwatches[0].name}");
                    tattooColor = tattooSwatches[0];
                }
                tattooColorId = null;
            }

            if (!string.IsNullOrEmpty(lipColorId))
            {
                lipColor = lipSwatches.FirstOrDefault(x => x.name == lipColorId);
                if (lipColor == null)
                {
                    Debug.LogError($"Portrait Settings {Description.Id} could not find Lip Color {lipColorId}. Falling back to {lipSwatches[0].name}");
                    lipColor = lipSwatches[0];
                }
                lipColorId = null;
            }
        }

        // Apply a random subset of allowed styles for an AI mech opponent.
        public void Randomize(bool lockGender)
        {
            // With lockGender true, headMesh keeps its value. Otherwise one of three equally
            // likely bands is chosen first, since RandomizeTextures reads headMesh and
            // RandomizeColors reads the weights set just below.
            if (!lockGender)
            {
                int genderRandom = Random.Range(0, 3);
                if (genderRandom == 0)
                {
                    headMesh = Random.Range(0f, 0.25f);
                }
                else if (genderRandom == 1)
                {
                    headMesh = Random.Range(0.25f, 0.75f);
                }
                else
                {
                    headMesh = Random.Range(0.75f, 1f);
                }
            }

            RandomizeBlendShapes();
            RandomizeControllers();
            RandomizeColors();
            RandomizeTextures();

            // Int Range excludes its upper bound: suits 0 to 2 and expressions 0 to 4.
            suitMesh = Random.Range(0, 3); // pick various first suits for the AI just cause we have some ugly ass suits
            animation = Random.Range(0, 5);

            // Each is a coin flip. A scar is drawn from 0 to 15 and a tattoo from 0 to 17, and 0
            // also stands for none.
            bool addScar = Random.Range(0f, 1f) > 0.5;
            scar = (addScar) ? Random.Range(0, numScars - 1) : 0;

            bool addTattoo = Random.Range(0f, 1f) > 0.5;
            actualTattooTex = (addTattoo) ? Random.Range(0, 18) : 0;

            // Replaces any existing description, including a custom ID.
            Description = new BaseDescriptionDef("Random", "Random", "Random", null);
        }

        /// <summary>
        /// Uses the same string for the first two description arguments and leaves the third empty.
        /// </summary>
        public void SetDescription(string name)
        {
            Description = new BaseDescriptionDef(name, name, "", null);
        }

        /// <summary>
        /// Fills only the names that are still empty, so a name left from FromJSON takes priority
        /// over the current swatch. Names are restored to their earlier values after serialising.
        /// </summary>
        public string ToJSON()
        {
            // Snapshot of the name fields, so serialising leaves the instance exactly as it was.
            string[] previousIds = { skinToneId, eyeColorId, hairRootId, hairTipId, tattooColorId, lipColorId };

            if (string.IsNullOrEmpty(skinToneId))
            {
                skinToneId = skinTone == null ? "" : skinTone.name;
            }

            if (string.IsNullOrEmpty(eyeColorId))
            {
                eyeColorId = eyeColor == null ? "" : eyeColor.name;
            }

            if (string.IsNullOrEmpty(hairRootId))
            {
                hairRootId = hairRoot == null ? "" : hairRoot.name;
            }

            if (string.IsNullOrEmpty(hairTipId))
            {
                // A missing hair tip is saved with the hair root's name rather than an empty
                // string.
                hairTipId = hairTip == null ? hairRootId : hairTip.name;
            }

            if (string.IsNullOrEmpty(tattooColorId))
            {
                tattooColorId = tattooColor == null ? "" : tattooColor.name;
            }

            if (string.IsNullOrEmpty(lipColorId))
            {
                // A null swatch is written as "", which LoadColorSwatchesById later skips, leaving
                // that swatch untouched on load.
                lipColorId = lipColor == null ? "" : lipColor.name;
            }

            string json = JSONSerializationUtility.ToJSON(this);

            // Restoring the snapshot keeps names that were already cleared empty, so later swatch
            // edits are serialised on the next call.
            skinToneId = previousIds[0];
            eyeColorId = previousIds[1];
            hairRootId = previousIds[2];
            hairTipId = previousIds[3];
            tattooColorId = previousIds[4];
            lipColorId = previousIds[5];

            return json;
        }

        /// <summary>
        /// Only fills the fields, including the swatch names. Call LoadColorSwatchesById afterwards
        /// to get usable swatches.
        /// </summary>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Returns the JSON of a fresh randomised portrait whose description is fixed to "Random".
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return new PortraitSettings(true)
            {
                Description = new BaseDescriptionDef("Random", "Random", "", "")
            }.ToJSON();
        }

        /// <summary>
        /// Remembered from the last RenderPortrait call that supplied one; until then IsRendered
        /// returns false.
        /// </summary>
        private BattleTech.Data.DataManager dataManager;
        /// <summary>
        /// True only if the manager holds a result for Description.Id that contains every requested
        /// size. An empty size array counts as rendered once the entry exists.
        /// </summary>
        public bool IsRendered(params PortraitManager.PortraitSizes[] sizes)
        {
            if (dataManager == null || dataManager.PortraitManager == null)
            {
                return false;
            }
            return dataManager.PortraitManager.ContainsKey(Description.Id) && dataManager.PortraitManager[Description.Id].ContainsSizes(sizes);
        }

        /// <summary>
        /// While a render is pending, later callers' callbacks are added to loadComplete instead of
        /// starting another render.
        /// </summary>
        private bool loading;
        private Action loadComplete;
        /// <summary>
        /// A null dataManager keeps the one stored earlier, and one must have been supplied at some
        /// point or the render call throws. No sizes means VERYSMALL and MEDIUM. Already-rendered
        /// portraits call back at once; otherwise the callback is queued and, if no render is
        /// pending, generation starts.
        /// </summary>
        public void RenderPortrait(BattleTech.Data.DataManager dataManager, Action callback = null, params PortraitManager.PortraitSizes[] sizes)
        {
            this.dataManager = dataManager == null ? this.dataManager : dataManager;
            PortraitManager.PortraitSizes[] localSizes = (sizes == null || sizes.Length <= 0) ? new[] { PortraitManager.PortraitSizes.VERYSMALL, PortraitManager.PortraitSizes.MEDIUM } : sizes;
            if (IsRendered(localSizes))
            {
                if (callback != null)
                {
                    callback();
                    return;
                }
            }
            else if (loading)
            {
                if (callback != null)
                {
                    loadComplete += callback;
                    return;
                }
            }
            else
            {
                loading = true;

                if (callback != null)
                {
                    loadComplete += callback;
                }

                // On success every queued callback runs once and then the queue and flag reset. On
                // error the queued callbacks are dropped without being called, and the flag is
                // still cleared so a later call can retry.
                this.dataManager.PortraitManager.GeneratePortraitTexture(this,
                    (result) =>
                    {
                        if (loadComplete != null)
                        {
                            loadComplete();
                        }
                        loadComplete = null;
                        loading = false;
                    },
                    (error) =>
                    {
                        Debug.LogError($"Portrait Settings {Description.Id} could not generate texture {error}");
                        loadComplete = null;
                        loading = false;
                    },
                    localSizes
                    );
            }
        }

        /// <summary>
        /// Compares the visible fields, with floats compared exactly and swatches by reference.
        /// Description, weights, isCommander and the save version are not compared, so portraits
        /// differing only in ID or blend weights compare equal. This overload does not replace
        /// Equals(object) or GetHashCode.
        /// </summary>
        public bool Equals(PortraitSettings ps)
        {
            return ps != null && (
                actualTattooTex == ps.actualTattooTex &&
                animation == ps.animation &&
                backgroundColor == ps.backgroundColor &&
                beardMesh == ps.beardMesh &&
                browOffsetY == ps.browOffsetY &&
                browOffsetZ == ps.browOffsetZ &&
                cameraPosition == ps.cameraPosition &&
                cheekOffsetY == ps.cheekOffsetY &&
                chinScale == ps.chinScale &&
                complexionTex == ps.complexionTex &&
                eyebrowTex == ps.eyebrowTex &&
                eyeColor == ps.eyeColor &&
                eyeWidth == ps.eyeWidth &&
                Gender == ps.Gender &&
                hairMesh == ps.hairMesh &&
                hairRoot == ps.hairRoot &&
                hairTip == ps.hairTip &&
                headMesh == ps.headMesh &&
                jawWidth == ps.jawWidth &&
                lightRig == ps.lightRig &&
                lipColor == ps.lipColor &&
                noseBridgeScale == ps.noseBridgeScale &&
                noseTipScale == ps.noseTipScale &&
                scar == ps.scar &&
                skinTone == ps.skinTone &&
                suitMesh == ps.suitMesh &&
                tattooColor == ps.tattooColor &&
                tattooTex == ps.tattooTex);
        }
        #endregion
    }
}
