using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using BattleTech;
using BattleTech.Data;
using ZENVORIA.Collections;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System;

/// <summary>
/// Biome settings asset. OnValidate runs the Validate methods over every generator, texture set and
/// splat setting, so zero or out-of-range values get their defaults back whenever the asset is
/// edited in the inspector.
/// </summary>
public class Biome : ScriptableObject
{
  public BIOMESKIN biomeSkin;
  public float baseHeight;
  public string timeStamp;
  [Tooltip("Should be the string of the biome specific design mask def like DesignMaskBiomeBadlandsParched.")]
  public string biomeDesignMaskName;
  public bool waterIsIce;
  public bool isCleaned;

  [Tooltip("Should be the string of the design mask in the water slot. Typically DesignMaskWater or DesignMaskIce. This design mask is blue when painting terrain design masks.")]
  public string waterDesignMaskName = "DesignMaskWater";
  [Tooltip("This is a special impassible design mask that is painted down automatically via water plane and depth.")]
  public readonly string deepWaterDesignMaskName = "DesignMaskWaterDeep";
  [Tooltip("Should be the string of the design mask in the forest slot like DesignMaskForest. This design mask is blue when painting terrain design masks.")]
  public string forestDesignMaskName = "DesignMaskForest";
  [Tooltip("Should be the string of the design mask in the rough slot like DesignMaskRough. This design mask is brownish when painting terrain design masks.")]
  public string roughDesignMaskName = "DesignMaskRough";
  [Tooltip("Should be the string of the design mask in the custom slot like DesignMaskMarsh. This design mask is red when painting terrain design masks.")]
  public string customDesignMaskName = "DesignMaskMarsh";
  [Tooltip("Should be the string of the design mask in the road slot like DesignMaskRoad. This design mask is magenta when painting terrain design masks. It can also be applied automatically by the road spline tool.")]
  public string roadDesignMaskName = "DesignMaskRoad";

  /// <summary>
  /// The order sets splat indices: the Validate methods name splat i as maskNames[i] + " Mask", so
  /// reordering or inserting entries shifts the meaning of every stored splat. The 17 entries match
  /// SplatSettings.NUMBER_OF_SPLATS and the 17-slot arrays in the constructors.
  /// </summary>
  public string[] maskNames = new string[17] { 
    "Water",
    "Design1",
    "Design2",
    "Design3",
    "Road",
    "Polish0",
    "Polish1",
    "Polish2",
    "Polish3",
    "Polish4",
    "Polish5",
    "Polish6",
    "Polish7",
    "HeightControl",
    "Clear",
    "Deep Water",
    "Impassable"
  };
  // All string splat tags that any prefab can self select includes,
  public List<string> includeTags = new List<string>();

  // All string splat tags prefab tags in this list will remove a prefab if it is found
  public List<string> excludeTags = new List<string>();

  public TagSet requiredMoodTags = new TagSet(BattletechConstants.MoodTags);

  // Set of prefab generators
  public List<PrototypeGenerator> generators = new List<PrototypeGenerator>();

  // Same as generators, except they run on a collection after a certain number of components are placed down in the scene.
  // used for things like repairPads. This way we don't see repair pads every other block.
  public List<PrototypeGenerator> secondaryGenerators = new List<PrototypeGenerator>();

  // Set of splat generators
  public List<SplatGenerator> splatGenerators = new List<SplatGenerator>();

  // Public functions
  private void OnDestroy()
  {
    // Drops the road material references when the asset is destroyed.
    oneLaneRoad = null;
    twoLaneRoad = null;
  }

  /// <summary>
  /// Empties all three generator lists and sets isCleaned. A per-layer texture array is reset to
  /// eight empty slots only where the matching Texture2DArray is assigned; otherwise its textures
  /// are kept.
  /// </summary>
  public void CleanBiome()
  {
    generators.Clear();
    secondaryGenerators.Clear();
    splatGenerators.Clear();
    if (splatTextures.albedoArray != null)
    {
      splatTextures.albedoTextures = new Texture2D[8];
    }

    if (splatTextures.normalArray != null)
    {
      splatTextures.normalTextures = new Texture2D[8];
    }

    if (splatTextures.heightArray != null)
    {
      splatTextures.heightTextures = new Texture2D[8];
    }
    isCleaned = true;
  }

  /// <summary>
  /// Any RoadModel other than one or two lanes returns null.
  /// </summary>
  public Material GetRoadMaterial(RoadModel roadModel)
  {
    Material result = null;
    switch (roadModel)
    {
      case RoadModel.OneLaneRoad:
        result = oneLaneRoad;
        break;
      case RoadModel.TwoLaneRoad:
        result = twoLaneRoad;
        break;
    }
    return result;
  }


  public void OnValidate()
  {
    // PrototypeGenerator is a struct, so each validated copy must be written back into its list
    // slot. Validating without the assignment would change nothing.
    for (var i = 0; i < generators.Count; i++)
    {
      generators[i] = ValidateGenerator(generators[i]);
    }

    for (var i = 0; i < secondaryGenerators.Count; i++)
    {
      secondaryGenerators[i] = ValidateGenerator(secondaryGenerators[i]);
    }

    // splatTextures is a struct and is replaced by the validated copy.
    splatTextures = ValidateSplatTextures(splatTextures);
    for (var i = 0; i < splatGenerators.Count; i++)
    {
      for (var j = 0; j < splatGenerators[i].splatSettings.Count; j++)
      {
        // splatGenerators[i] is a copy, but splatSettings is a List reference, so storing the
        // element here does update the generator held in the list.
        splatGenerators[i].splatSettings[j] = ValidateSplatSettings(splatGenerators[i].splatSettings[j]);
      }
    }
  }

  // These functions can be used to validate Biome data changes as perfect as possible in editor and OnValidate 
  // Ideally these will all work together to make a perfect set of assets that can be used in game these are a bit rough.
  // A lib of detail assets might help with this 
  public PrototypeGenerator ValidateGenerator(PrototypeGenerator generator)
  {
    // Validate a biome prototype generator.
    // This function will make sure that no fields on the generator are outside a certain range, or without some assigned data.

    if (!generator.enumSet)
    {
      // On the first pass generatorType is derived from the isDetailGenerator and
      // isPrefabGenerator flags. Once enumSet is true the enum leads, and the flags are rewritten
      // from it below.
      if (generator.isDetailGenerator)
      {
        generator.generatorType = GeneratorType.detail;
      }
      else if (generator.isPrefabGenerator)
      {
        generator.generatorType = GeneratorType.prefab;
      }
      else
      {
        // Could be or a tree, or a unset generator. default to tree.
        generator.generatorType = GeneratorType.tree;
      }
      generator.enumSet = true;
    }

    // Keeps the two flags in line with generatorType. Tree, and an unset value of 0, clear both.
    if (generator.generatorType == GeneratorType.detail)
    {
      generator.isDetailGenerator = true;
      generator.isPrefabGenerator = false;
    }
    else if (generator.generatorType == GeneratorType.prefab)
    {
      generator.isPrefabGenerator = true;
      generator.isDetailGenerator = false;
    }
    else if (generator.generatorType != GeneratorType.detail && generator.generatorType != GeneratorType.prefab)
    {
      generator.isPrefabGenerator = false;
      generator.isDetailGenerator = false;
    }

    if (generator.maxGenerated == 0)
    {
      // If max generated is 0, something has gone wrong, correct it.
      generator.maxGenerated = 1;
    }

    // Clamps RandomWeight to 0..1, e.g. 1.4 becomes 1 and -0.2 becomes 0.
    if (generator.RandomWeight < 0 || generator.RandomWeight > 1)
    {
      if (generator.RandomWeight > 1)
      {
        generator.RandomWeight = 1;
      }
      else if (generator.RandomWeight < 0)
      {
        generator.RandomWeight = 0;
      }
    }

    if (generator.maskCutoff == 0)
    {
      // If slope mask threshold is 0, default to a sensible value.
      // This should only ever happen the first time a generator is added because we set it to 0 to override first time load.
      generator.maskCutoff = 0.9f;
    }

    if (generator.detailObjects.Count > 0)
    {
      for (var i = 0; i < generator.detailObjects.Count; i++)
      {
        var detail = generator.detailObjects[i];
        if (detail.detailObject != null)
        {
          string temp;
          // The detail name is the second '_'-separated part of the object name, e.g.
          // "Detail_Fern_A" gives "Fern".
          var path = detail.detailObject.name.Split('_');
          temp = path.Length > 1 ? path[1] : detail.name;
          detail.name = temp;
        }

        // Zero fields get the same values the DetailObject(string) constructor sets, so a
        // zero-initialised entry ends up like a constructed one.
        if (detail.noiseSpread == 0)
        {
          detail.noiseSpread = 0.5f;
        }
        if (detail.minWidth == 0.0f)
        {
          detail.minWidth = 0.2f;
        }
        if (detail.maxWidth == 0.0f)
        {
          detail.maxWidth = 1.5f;
        }
        if (detail.minHeight == 0.0f)
        {
          detail.minHeight = 0.2f;
        }
        if (detail.maxHeight == 0.0f)
        {
          detail.maxHeight = 1.5f;
        }
        // The three-argument Color has alpha 1, so only opaque black counts as unset here and is
        // turned to white.
        if (detail.dryColor == new Color(0f, 0f, 0f))
        {
          detail.dryColor = new Color(1f, 1f, 1f);
        }
        if (detail.healthyColor == new Color(0f, 0f, 0f))
        {
          detail.healthyColor = new Color(1f, 1f, 1f);
        }

        // DetailObject is a struct, so the edited copy must be stored back.
        generator.detailObjects[i] = detail;
      }
    }

    // Generator splats are kept one per mask name, at the length of maskNames.
    if (generator.splats == null)
    {
      generator.splats = new Splat[maskNames.Length];
    }

    // Pads with default splats or trims from the end, and existing entries keep their index. For
    // example, 15 entries become 17 with two empty ones added, and 20 become 17 with the last
    // three dropped.
    if (generator.splats.Length != maskNames.Length)
    {
      var splats = generator.splats.ToList();
      if (splats.Count < maskNames.Length)
      {
        for (var i = splats.Count; i < maskNames.Length; i++)
        {
          var split = default(Splat);
          splats.Add(split);
        }
      }
      if (splats.Count > maskNames.Length)
      {
        for (var i = splats.Count; i > maskNames.Length; i--)
        {
          splats.RemoveAt(i - 1);
        }
      }
      generator.splats = splats.ToArray();
    }

    // Names are rewritten by index after the resize, so splat 4 is always "Road Mask".
    for (var i = 0; i < generator.splats.Length; i++)
    {
      if (generator.splats[i].name != maskNames[i] + " Mask")
      {
        generator.splats[i].name = maskNames[i] + " Mask";
      }
    }

    if (generator.slopeCurve == null || generator.slopeCurve.keys.Length == 0)
    {
      // A flat curve at 1 over 0..1 gives every slope the same weight.
      generator.slopeCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 1.0f));
    }

    if (generator.maxHeight == 0)
    {
      // if max height is 0, something has gone wrong, correct it.
      generator.maxHeight = 10000.0f;
    }

    if (generator.slopeMin < 0)
    {
      // Compensate for impossible range. 
      generator.slopeMin = 0.0f;
    }

    // Slope is capped at 90, and a max of 0 is treated as unset.
    if (generator.slopeMax > 90.0f || generator.slopeMax == 0.0f)
    {
      // Compensate for incorrect range.
      generator.slopeMax = 90.0f;
    }
    if (generator.objectKernelSize == 0)
    {
      // If kernal size for bitmap is 0, something has gone wrong, correct it.
      generator.objectKernelSize = 10.0f;
    }

    if (generator.widthScaleMin == 0)
    {
      // If width min is 0, something has gone wrong, correct it.
      generator.widthScaleMin = 1.0f;
    }
    if (generator.widthScaleMax == 0)
    {
      // If width max is 0, something has gone wrong, correct it.
      generator.widthScaleMax = 1.0f;
    }

    if (generator.heightScaleMin == 0)
    {
      // If heightscale min is 0, something has gone wrong, correct it.
      generator.heightScaleMin = 1.0f;
    }
    if (generator.heightScaleMax == 0)
    {
      // If height scale max is 0, something has gone wrong, correct it.
      generator.heightScaleMax = 1.0f;
    }

    return generator;
  }

  public BIOMESKIN ValidateBiomeSkin(BIOMESKIN biomeskin)
  {
    // Only UNDEFINED is changed; every other skin passes through.
    if (biomeskin == BIOMESKIN.UNDEFINED)
    {
      biomeskin = BIOMESKIN.generic;
    }
    return biomeskin;
  }

  public SplatTextures ValidateSplatTextures(SplatTextures splatTextures)
  {
    // Each texture array needs at least 8 slots, and longer arrays are kept. A short array is
    // replaced outright, which drops any textures it held.
    if (splatTextures.albedoTextures == null || splatTextures.albedoTextures.Length < 8)
    {
      // If albedo textures are null, something went wrong, correct it.
      splatTextures.albedoTextures = new Texture2D[8];
    }
    if (splatTextures.normalTextures == null || splatTextures.normalTextures.Length < 8)
    {
      // If normal textures are null, something went wrong, correct it.
      splatTextures.normalTextures = new Texture2D[8];
    }
    if (splatTextures.heightTextures == null || splatTextures.heightTextures.Length < 8)
    {
      // If height textures are null, something went wrong, correct it.
      splatTextures.heightTextures = new Texture2D[8];
    }

    // heightRange must hold exactly 8 values, one per layer; any other length resets all of them
    // to 1.
    if (splatTextures.heightRange == null || splatTextures.heightRange.Length != 8)
    {
      splatTextures.heightRange = new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
    }

    return splatTextures;

  }

  public SplatSettings ValidateSplatSettings(SplatSettings settings)
  {
    // The target count comes from NUMBER_OF_SPLATS (17), not maskNames, so the resize also runs
    // when maskNames has a different length.
    int maskCount = SplatSettings.NUMBER_OF_SPLATS;

    // Update the list of masks, as needed.
    if (settings.splats == null)
    {
      settings.splats = new Splat[maskCount];
    }

    if (settings.splats.Length != maskCount || maskNames.Length != maskCount)
    {
      var splats = settings.splats.ToList();
      if (splats.Count < maskCount)
      {
        // The trim below always leaves exactly maskCount entries, whatever this loop added.
        for (var i = splats.Count; i < maskCount + 1; i++)
        {
          var split = default(Splat);
          splats.Add(split);
        }
      }
      if (splats.Count > maskCount)
      {
        for (var i = splats.Count; i > maskCount; i--)
        {
          splats.RemoveAt(i - 1);
        }
      }
      settings.splats = splats.ToArray();
    }
    // We are using the name of ths splats to set the mask name of each layer. We are going to make sure it's not possible to de-sync the name and index.
    for (var i = 0; i < settings.splats.Length && i < maskNames.Length; i++)
    {
      if (settings.splats[i].name != maskNames[i] + " Mask")
      {
        settings.splats[i].name = maskNames[i] + " Mask";
      }
    }

    // Check for null curve, if found replace
    if (settings.slopeCurve == null || settings.slopeCurve.keys.Length == 0)
    {
      settings.slopeCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 1.0f));
    }

    // Check for 0.0 as height value, it's unlikely we will want the option to pain no where, should this change, we can remove this check.
    if (settings.maxHeight == 0.0f)
    {
      // Same 10000 upper bound the constructors use.
      settings.maxHeight = 10000.0f;
    }

    // Compensate for invalid slope min.
    if (settings.slopeMin < 0)
    {
      settings.slopeMin = 0.0f;
    }

    // Compensate for incorrect slope range.
    if (settings.slopeMax > 90.0f || settings.slopeMax == 0.0f)
    {
      settings.slopeMax = 90.0f;
    }
    return settings;
  }

  public Material oneLaneRoad;
  public Material twoLaneRoad;
  // This section defines the prototypes in the biome for both generation and pattern matching.

  [Serializable]
  public struct DetailObject
  {
    public string name;
    public GameObject detailObject;
    public float noiseSpread;
    public float minWidth;
    public float maxWidth;
    public float minHeight;
    public float maxHeight;
    public Color dryColor;
    public Color healthyColor;
    public DetailObject(string n)
    {
      name = n;
      detailObject = null;
      noiseSpread = 0.5f;
      minWidth = 0.2f;
      maxWidth = 1.5f;
      minHeight = 0.2f;
      maxHeight = 1.5f;
      dryColor = new Color(1f, 1f, 1f);
      healthyColor = new Color(1f, 1f, 1f);
    }
  }

  /// <summary>
  /// Values start at 1, so a zero-initialised generatorType matches no member until the enumSet
  /// pass assigns one.
  /// </summary>
  public enum GeneratorType
  {
    tree = 1,
    detail = 2,
    prefab = 3
  }

  [Serializable]
  public struct PrototypeGenerator
  {
    public string name; // String identifying prototype generator in editor.
    /// <summary>
    /// Becomes true once ValidateGenerator has derived generatorType from the flags, and is never
    /// reset there.
    /// </summary>
    public bool enumSet;
    public GeneratorType generatorType;
    public bool isEnabled; // Used to lock the prefab or not in editor.
    [HideInInspector]
    public bool isDetailGenerator; // This was added later. Use an enum Generator to describe what the generator SHOULD be.
    [HideInInspector]
    public bool isPrefabGenerator; // Ditto

    public List<string> includeTags; // List of tags to include, if any string is found in a splats mood tags, the generator will use this prefab.
    public List<string> excludeTags; // List of tags to exclude, if any string is found in a splats mood tags, the generator will not use this prefab.
    public List<GameObject> prefabs; // List of prefabs to randomly select from when this generator is used.
    public List<DetailObject> detailObjects;

    public List<string> generators;
    public int maxGenerated; // maximum number  of the generated items that can exist in one tile.

    public Splat[] splats; // List of splats for filtering data.
    public bool respectDesignSplats;
    public bool invertSplats;

    public Texture2D mask; // Bitmap readable pixel data to determine if item can spawn.
    public float maskScale; // Scale of the bitmap in world coordinates.
    public bool invertMask; // Flag to invert values read from the bitmap.
    public float maskCutoff; // Cutoff value for the bitmap , this is the minimum value that must be present on the bitmap to generate this item
    public float objectKernelSize; // Size of grouping box that will be used to set the position of the tree. We currently don't want to have all the trees perfectly scattered, this helps them group up.
    public float RandomWeight;

    public float minHeight; // Lowest height to allow this object to generate. 
    public float maxHeight; // Highest height to allow this object to generate.
    public AnimationCurve slopeCurve; // Use a curve to describe the preferred conditions by which a prefab will generate on a slope. This is the center of the distribution defined between min and max.
    public float slopeMin; // lowest slope a prefab will spawn. Will be ramped on tis value.
    public float slopeMax; // highest value a prefab can spawn. ramped on this value.

    public float widthScaleMin;
    public float widthScaleMax;
    public float heightScaleMin;
    public float heightScaleMax;
    public bool nonUniformScale;

    /// <summary>
    /// These defaults match what ValidateGenerator restores for zero fields, e.g. maskCutoff 0.9,
    /// maxHeight 10000, slopeMax 90.
    /// </summary>
    public PrototypeGenerator(string n)
    {
      name = n;
      enumSet = false;
      generatorType = GeneratorType.tree;
      isEnabled = true;
      isDetailGenerator = false;
      isPrefabGenerator = false;
      generators = new List<string>();
      maxGenerated = 1;
      RandomWeight = 1.0f;
      includeTags = new List<string>();
      excludeTags = new List<string>();
      minHeight = 0.0f;
      maxHeight = 10000.0f;
      slopeCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 1.0f));
      slopeMin = 0.0f;
      slopeMax = 90.0f;
      prefabs = new List<GameObject>();
      detailObjects = new List<DetailObject>();
      // 17 matches maskNames and NUMBER_OF_SPLATS. The entries stay unnamed until validation names
      // them.
      splats = new Splat[17];
      respectDesignSplats = false;
      invertSplats = false;
      mask = null;
      maskScale = 2048.0f;
      invertMask = false;
      maskCutoff = 0.9f;
      objectKernelSize = 10.0f;
      widthScaleMin = 1.0f;
      widthScaleMax = 1.0f;
      heightScaleMin = 1.0f;
      heightScaleMax = 1.0f;
      nonUniformScale = false;
    }
  }

  [Serializable]
  public struct SplatGenerator
  {
    public string name;

    public List<SplatSettings> splatSettings;

    public SplatGenerator(string n)
    {
      name = n;
      splatSettings = new List<SplatSettings>();
    }
  }


  public class MaskAndPixels
  {
    public Texture2D mask;
    public Color[] pixels;
  }

  [Serializable]
  public struct SplatSettings
  {
    /// <summary>
    /// Every SplatSettings.splats array is resized to this count by ValidateSplatSettings.
    /// </summary>
    public static readonly int NUMBER_OF_SPLATS = 17;
    public string name;
    public int index;
    public bool isExclusive;

    public Splat[] splats; // This splat should represent one of the textures in the shader.
    public bool invertSplats; // Invert the splat for this texture and thus exclude it.

    public Texture2D patternMask;
    public float patternMaskScale;
    public bool invertPatternMask;

    public Texture2D blendMask;
    public float blendMaskScale;
    public bool invertBlendMask;

    public float minHeightBlend;
    public float minHeight; // Lowest height to apply this texture. We can use this to preferably apply a texture to a desired height.
    public float maxHeight; // Highest height to apply this texture.

    public float maxHeightBlend;
    public AnimationCurve slopeCurve; // Use a curve to describe the preferred conditions by which a texture will be applied on a slope. This is the center of the distribution for  a texture. The underlying poorly understood process is that as we sample a texture for an area. We will see how much we are changing height by in an area. This allows us to preferentially put textures where we think they look the best.

    public float slopeBlendMin;
    public float slopeMin; // Minimum slope a texture can be used. Textures that are unwanted on a shear drop off by having this high.

    public float slopeMax; // Maximum slope a texture can be used. Textures that are unwanted on a slope can be excluded here.

    public float slopeBlendMax;
    public SplatSettings(string n)
    {
      name = n;
      index = 0;

      isExclusive = false;
      minHeightBlend = 0.0f;
      minHeight = 0.0f;
      maxHeight = 10000.0f;
      maxHeightBlend = 10000.0f;
      slopeCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 1.0f));

      slopeBlendMin = 0.0f;
      slopeMin = 0.0f;
      slopeMax = 90.0f;
      slopeBlendMax = 90.0f;

      splats = new Splat[17];
      invertSplats = false;
      patternMask = null;
      patternMaskScale = 2048.0f;
      invertPatternMask = false;

      blendMask = null;
      blendMaskScale = 2048.0f;
      invertBlendMask = false;
    }
  }

  [SerializableEnum("BiomeSkin")]
  public enum BIOMESKIN
  {
    /// <summary>
    /// UNDEFINED is the zero default, and ValidateBiomeSkin maps it to generic.
    /// </summary>
    UNDEFINED,
    generic,
    highlandsSpring,
    highlandsFall,
    lowlandsSpring,
    lowlandsFall,
    desertParched,
    badlandsParched,
    lowlandsCoastal,
    lunarVacuum,
    martianVacuum,
    polarFrozen,
    tundraFrozen,
    jungleTropical,
    urbanHighTech
  }

  /// <summary>
  /// There are fewer entries than BIOMESKIN members, so a BIOMESKIN value cannot index this array
  /// directly.
  /// </summary>
  public static readonly string[] biomeKeyword = new string[]{
    "_BIOME_HIGHLAND",
    "_BIOME_LOWLAND",
    "_BIOME_DESERT",
    "_BIOME_BADLAND",
    "_BIOME_COSTAL",
    "_BIOME_LUNAR",
    "_BIOME_MARTIAN",
    "_BIOME_POLAR",
    "_BIOME_TUNDRA",
    "_BIOME_JUNGLE",
    "_BIOME_URBAN"
  };

  [Serializable]
  public struct SplatTextures
  {
    // This struct defines how textures will be applied to make a splat. They are nolonger tied to a skin 
    public string currentBiomeSkin;
    public string biomeSuffix;

    public Texture2D[] albedoTextures;
    public Texture2D[] normalTextures;
    public Texture2D[] heightTextures;

    public Texture2DArray albedoArray;
    public Texture2DArray normalArray;
    public Texture2DArray heightArray;

    public Texture2DArray normalArrayDXT5;
    public Texture2DArray heightArrayDXT5;

    public Texture2D detailAlbedo;
    public Texture2D detailMetallic;
    public Texture2D detailNormal;

    public Texture2D windTexture;
    public Color windColor;
    public Texture2D emissiveTexture;
    /// <summary>
    /// An index into the eight texture layers.
    /// </summary>
    [Range(0, 7)]
    public int dirtRoadLayer;
    [Range(0, 1)]
    public float heightBlend;
    [Range(0, 1)]
    public float mossAmount;
    /// <summary>
    /// One value per texture layer; ValidateSplatTextures keeps exactly 8.
    /// </summary>
    [Range(0f, 1f)]
    public float[] heightRange;

    [SerializeField]
    public Overlay overlayEffect;
    public Texture2D mossAlbedo;
    public Texture2D mossNormal;
    public Color footstepVFXColor;


    public SplatTextures(string n)
    {
      currentBiomeSkin = "UNDEFINED";
      biomeSuffix = "_undefined";
      // Eight layers, the minimum ValidateSplatTextures enforces.
      albedoTextures = new Texture2D[8];
      normalTextures = new Texture2D[8];
      heightTextures = new Texture2D[8];
      albedoArray = null;
      normalArray = null;
      heightArray = null;
      normalArrayDXT5 = null;
      heightArrayDXT5 = null;
      detailAlbedo = null;
      detailMetallic = null;
      detailNormal = null;
      dirtRoadLayer = 0;
      heightBlend = 0.5f;
      mossAmount = 0.5f;
      heightRange = new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
      overlayEffect = Overlay.None;
      mossAlbedo = null;
      mossNormal = null;
      footstepVFXColor = Color.gray;
			windTexture = null;
			windColor = new Color(1f, 1f, 1f, 0f);
			emissiveTexture = null;
    }
  }

  public enum Overlay
  {
    None,
    Moss,
    Sand
  }

  // Structs used to define generators.
  [Serializable]
  public struct Splat
  {
    public string name;
    public bool val;

    public Splat(string n)
    {
      name = n;
      // A new splat starts unselected.
      val = false;
    }
  }

  // Path to the biomes defined.
  public static string biomePath = "Assets/Environment/Biomes/";
  public ParticleSystem dropPodVfxPrefab;
  public SplatTextures splatTextures;
  [Serializable]
  public struct BiomeSkin
  {
    public BIOMESKIN biomeskin;

    public BiomeSkin(string n)
    {
      biomeskin = BIOMESKIN.generic;
    }
  }

  // Public functions.
  public static Biome EDITORONLY_LoadBiomeFromBiomeSkin(BIOMESKIN biomeSkin)
  {
    return null;
  }

  public static string GetDesignMaskNameFromBiomeSkin(BIOMESKIN biomeSkin)
  {
    // Skins without a case, including generic and UNDEFINED, fall through to DesignMaskNoEffect.
    switch (biomeSkin)
    {
      case Biome.BIOMESKIN.highlandsFall:
        return "DesignMaskBiomeHighlandsFall";
      case Biome.BIOMESKIN.highlandsSpring:
        return "DesignMaskBiomeHighlandsSpring";
      case Biome.BIOMESKIN.lowlandsFall:
        return "DesignMaskBiomeLowlandsFall";
      case Biome.BIOMESKIN.lowlandsSpring:
        return "DesignMaskBiomeLowlandsSpring";
      case Biome.BIOMESKIN.desertParched:
        return "DesignMaskBiomeDesertParched";
      case Biome.BIOMESKIN.badlandsParched:
        return "DesignMaskBiomeBadlandsParched";
      case Biome.BIOMESKIN.lowlandsCoastal:
        return "DesignMaskBiomeLowlandsCoastal";
      case Biome.BIOMESKIN.lunarVacuum:
        return "DesignMaskBiomeLunarVacuum";
      case Biome.BIOMESKIN.martianVacuum:
        return "DesignMaskBiomeMartianVacuum";
      case Biome.BIOMESKIN.polarFrozen:
        return "DesignMaskBiomePolarFrozen";
      case Biome.BIOMESKIN.tundraFrozen:
        return "DesignMaskBiomeTundraFrozen";
      case Biome.BIOMESKIN.jungleTropical:
        return "DesignMaskBiomeJungleTropical";
      case Biome.BIOMESKIN.urbanHighTech:
        return "DesignMaskBiomeUrbanHighTech";
    }

    return "DesignMaskNoEffect";
  }
}
