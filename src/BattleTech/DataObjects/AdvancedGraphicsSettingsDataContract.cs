/*
 * Holds fifteen int32 graphics settings in one protobuf message and converts them to and from the
 * protobuf binary format. WriteTo and CalculateSize walk the fields in the same order and skip the
 * same zero values, so the size they report matches the bytes written. MergeFrom(CodedInputStream)
 * reverses WriteTo by mapping each tag back to its property. Parser builds an empty instance and
 * then fills it through that method. The copy constructor, Equals, GetHashCode and
 * MergeFrom(other) all work on the same fifteen backing fields, so a new field has to be added to
 * every one of them.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
namespace BattleTech.DataObjects {
  /// <summary>
  /// Every setting is a plain int with no range check, so any int32 value, including a negative
  /// one, is stored and round-trips unchanged.
  /// </summary>
  public sealed class AdvancedGraphicsSettingsDataContract : pb::IMessage<AdvancedGraphicsSettingsDataContract> {
    /// <summary>
    /// Shared by all callers; its factory returns a fresh empty instance, which the parser then
    /// fills from the input stream.
    /// </summary>
    private static readonly pb::MessageParser<AdvancedGraphicsSettingsDataContract> _parser = new pb::MessageParser<AdvancedGraphicsSettingsDataContract>(() => new AdvancedGraphicsSettingsDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AdvancedGraphicsSettingsDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's schema by its position in the reflection descriptor's message
      // list, so that index has to stay in step with the order of messages there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[359]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Satisfies the non-generic IMessage interface by returning the same static descriptor, so
      // reflection code sees one schema per type.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdvancedGraphicsSettingsDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdvancedGraphicsSettingsDataContract(AdvancedGraphicsSettingsDataContract other) : this() {
      // Every field is a value-type int, so the copy shares no state with the source and later
      // edits to either object do not affect the other.
      terrainQuality1_ = other.terrainQuality1_;
      treeQuality1_ = other.treeQuality1_;
      meshQuality1_ = other.meshQuality1_;
      lightingQuality1_ = other.lightingQuality1_;
      shadowQuality1_ = other.shadowQuality1_;
      volumetricQuality1_ = other.volumetricQuality1_;
      ambientOcclusionEnabled1_ = other.ambientOcclusionEnabled1_;
      motionBlurEnabled1_ = other.motionBlurEnabled1_;
      antialiasingEnabled1_ = other.antialiasingEnabled1_;
      reflectionEnabled1_ = other.reflectionEnabled1_;
      vsyncEnabled1_ = other.vsyncEnabled1_;
      textureQuality1_ = other.textureQuality1_;
      effectsQuality1_ = other.effectsQuality1_;
      highQualityUIEnabled1_ = other.highQualityUIEnabled1_;
      bloomQuality1_ = other.bloomQuality1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdvancedGraphicsSettingsDataContract Clone() {
      // Gives an independent copy through the copy constructor.
      return new AdvancedGraphicsSettingsDataContract(this);
    }

    /// <summary>
    /// These numbers are the protobuf field numbers; the wire tags used below are each number
    /// shifted left three bits, with wire type 0 (varint) in the low bits.
    /// </summary>
    public const int TerrainQuality1FieldNumber = 1;
    private int terrainQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TerrainQuality1 {
      get { return terrainQuality1_; }
      set {
        terrainQuality1_ = value;
      }
    }

    public const int TreeQuality1FieldNumber = 2;
    private int treeQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TreeQuality1 {
      get { return treeQuality1_; }
      set {
        treeQuality1_ = value;
      }
    }

    public const int MeshQuality1FieldNumber = 3;
    private int meshQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MeshQuality1 {
      get { return meshQuality1_; }
      set {
        meshQuality1_ = value;
      }
    }

    public const int LightingQuality1FieldNumber = 4;
    private int lightingQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LightingQuality1 {
      get { return lightingQuality1_; }
      set {
        lightingQuality1_ = value;
      }
    }

    public const int ShadowQuality1FieldNumber = 5;
    private int shadowQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ShadowQuality1 {
      get { return shadowQuality1_; }
      set {
        shadowQuality1_ = value;
      }
    }

    public const int VolumetricQuality1FieldNumber = 6;
    private int volumetricQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VolumetricQuality1 {
      get { return volumetricQuality1_; }
      set {
        volumetricQuality1_ = value;
      }
    }

    /// <summary>
    /// Despite the name, this is an int like the quality fields, and nothing here limits it to 0 or
    /// 1.
    /// </summary>
    public const int AmbientOcclusionEnabled1FieldNumber = 7;
    private int ambientOcclusionEnabled1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AmbientOcclusionEnabled1 {
      get { return ambientOcclusionEnabled1_; }
      set {
        ambientOcclusionEnabled1_ = value;
      }
    }

    public const int MotionBlurEnabled1FieldNumber = 8;
    private int motionBlurEnabled1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MotionBlurEnabled1 {
      get { return motionBlurEnabled1_; }
      set {
        motionBlurEnabled1_ = value;
      }
    }

    public const int AntialiasingEnabled1FieldNumber = 9;
    private int antialiasingEnabled1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AntialiasingEnabled1 {
      get { return antialiasingEnabled1_; }
      set {
        antialiasingEnabled1_ = value;
      }
    }

    public const int ReflectionEnabled1FieldNumber = 10;
    private int reflectionEnabled1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ReflectionEnabled1 {
      get { return reflectionEnabled1_; }
      set {
        reflectionEnabled1_ = value;
      }
    }

    public const int VsyncEnabled1FieldNumber = 11;
    private int vsyncEnabled1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VsyncEnabled1 {
      get { return vsyncEnabled1_; }
      set {
        vsyncEnabled1_ = value;
      }
    }

    public const int TextureQuality1FieldNumber = 12;
    private int textureQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TextureQuality1 {
      get { return textureQuality1_; }
      set {
        textureQuality1_ = value;
      }
    }

    public const int EffectsQuality1FieldNumber = 13;
    private int effectsQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EffectsQuality1 {
      get { return effectsQuality1_; }
      set {
        effectsQuality1_ = value;
      }
    }

    public const int HighQualityUIEnabled1FieldNumber = 14;
    private int highQualityUIEnabled1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HighQualityUIEnabled1 {
      get { return highQualityUIEnabled1_; }
      set {
        highQualityUIEnabled1_ = value;
      }
    }

    public const int BloomQuality1FieldNumber = 15;
    private int bloomQuality1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BloomQuality1 {
      get { return bloomQuality1_; }
      set {
        bloomQuality1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null or an object of another type becomes null through the as cast, so the typed
      // overload returns false for it.
      return Equals(other as AdvancedGraphicsSettingsDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AdvancedGraphicsSettingsDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance is equal without comparing the fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the values field by field and returns false at the first difference; two messages
      // with all fifteen values equal are equal.
      if (TerrainQuality1 != other.TerrainQuality1) return false;
      if (TreeQuality1 != other.TreeQuality1) return false;
      if (MeshQuality1 != other.MeshQuality1) return false;
      if (LightingQuality1 != other.LightingQuality1) return false;
      if (ShadowQuality1 != other.ShadowQuality1) return false;
      if (VolumetricQuality1 != other.VolumetricQuality1) return false;
      if (AmbientOcclusionEnabled1 != other.AmbientOcclusionEnabled1) return false;
      if (MotionBlurEnabled1 != other.MotionBlurEnabled1) return false;
      if (AntialiasingEnabled1 != other.AntialiasingEnabled1) return false;
      if (ReflectionEnabled1 != other.ReflectionEnabled1) return false;
      if (VsyncEnabled1 != other.VsyncEnabled1) return false;
      if (TextureQuality1 != other.TextureQuality1) return false;
      if (EffectsQuality1 != other.EffectsQuality1) return false;
      if (HighQualityUIEnabled1 != other.HighQualityUIEnabled1) return false;
      if (BloomQuality1 != other.BloomQuality1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only nonzero fields, so a message with every field zero hashes to
      // 1. Zero fields add nothing, which keeps the hash consistent with Equals.
      int hash = 1;
      if (TerrainQuality1 != 0) hash ^= TerrainQuality1.GetHashCode();
      if (TreeQuality1 != 0) hash ^= TreeQuality1.GetHashCode();
      if (MeshQuality1 != 0) hash ^= MeshQuality1.GetHashCode();
      if (LightingQuality1 != 0) hash ^= LightingQuality1.GetHashCode();
      if (ShadowQuality1 != 0) hash ^= ShadowQuality1.GetHashCode();
      if (VolumetricQuality1 != 0) hash ^= VolumetricQuality1.GetHashCode();
      if (AmbientOcclusionEnabled1 != 0) hash ^= AmbientOcclusionEnabled1.GetHashCode();
      if (MotionBlurEnabled1 != 0) hash ^= MotionBlurEnabled1.GetHashCode();
      if (AntialiasingEnabled1 != 0) hash ^= AntialiasingEnabled1.GetHashCode();
      if (ReflectionEnabled1 != 0) hash ^= ReflectionEnabled1.GetHashCode();
      if (VsyncEnabled1 != 0) hash ^= VsyncEnabled1.GetHashCode();
      if (TextureQuality1 != 0) hash ^= TextureQuality1.GetHashCode();
      if (EffectsQuality1 != 0) hash ^= EffectsQuality1.GetHashCode();
      if (HighQualityUIEnabled1 != 0) hash ^= HighQualityUIEnabled1.GetHashCode();
      if (BloomQuality1 != 0) hash ^= BloomQuality1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the protobuf library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero value is the protobuf default and is left out, so a reader that gets no tag for
      // this field sees 0 again.
      if (TerrainQuality1 != 0) {
        // Tag 8 is field 1 shifted left three bits with wire type 0; for example, a value of 3 is
        // written as the bytes 8, 3.
        output.WriteRawTag(8);
        output.WriteInt32(TerrainQuality1);
      }
      if (TreeQuality1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TreeQuality1);
      }
      if (MeshQuality1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MeshQuality1);
      }
      if (LightingQuality1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(LightingQuality1);
      }
      if (ShadowQuality1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ShadowQuality1);
      }
      if (VolumetricQuality1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(VolumetricQuality1);
      }
      if (AmbientOcclusionEnabled1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(AmbientOcclusionEnabled1);
      }
      if (MotionBlurEnabled1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(MotionBlurEnabled1);
      }
      if (AntialiasingEnabled1 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(AntialiasingEnabled1);
      }
      if (ReflectionEnabled1 != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(ReflectionEnabled1);
      }
      if (VsyncEnabled1 != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(VsyncEnabled1);
      }
      if (TextureQuality1 != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(TextureQuality1);
      }
      if (EffectsQuality1 != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(EffectsQuality1);
      }
      if (HighQualityUIEnabled1 != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(HighQualityUIEnabled1);
      }
      if (BloomQuality1 != 0) {
        // Tag 120 is field 15 (15 << 3) with wire type 0; all fifteen tags are below 128, so each
        // fits in one byte.
        output.WriteRawTag(120);
        output.WriteInt32(BloomQuality1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match what WriteTo writes, field for field, because callers rely on this size to fill
      // an output buffer exactly.
      int size = 0;
      if (TerrainQuality1 != 0) {
        // The 1 counts the one-byte tag. For example, a value of 3 takes 1 + 1 = 2 bytes, while -1
        // is written as a ten-byte varint and takes 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TerrainQuality1);
      }
      if (TreeQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TreeQuality1);
      }
      if (MeshQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MeshQuality1);
      }
      if (LightingQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LightingQuality1);
      }
      if (ShadowQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShadowQuality1);
      }
      if (VolumetricQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(VolumetricQuality1);
      }
      if (AmbientOcclusionEnabled1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AmbientOcclusionEnabled1);
      }
      if (MotionBlurEnabled1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MotionBlurEnabled1);
      }
      if (AntialiasingEnabled1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AntialiasingEnabled1);
      }
      if (ReflectionEnabled1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReflectionEnabled1);
      }
      if (VsyncEnabled1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(VsyncEnabled1);
      }
      if (TextureQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TextureQuality1);
      }
      if (EffectsQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectsQuality1);
      }
      if (HighQualityUIEnabled1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HighQualityUIEnabled1);
      }
      if (BloomQuality1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BloomQuality1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AdvancedGraphicsSettingsDataContract other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only nonzero values are copied, so a merge can never reset a field to 0. For example,
      // merging TerrainQuality1 = 0 into a message holding 2 leaves 2.
      if (other.TerrainQuality1 != 0) {
        TerrainQuality1 = other.TerrainQuality1;
      }
      if (other.TreeQuality1 != 0) {
        TreeQuality1 = other.TreeQuality1;
      }
      if (other.MeshQuality1 != 0) {
        MeshQuality1 = other.MeshQuality1;
      }
      if (other.LightingQuality1 != 0) {
        LightingQuality1 = other.LightingQuality1;
      }
      if (other.ShadowQuality1 != 0) {
        ShadowQuality1 = other.ShadowQuality1;
      }
      if (other.VolumetricQuality1 != 0) {
        VolumetricQuality1 = other.VolumetricQuality1;
      }
      if (other.AmbientOcclusionEnabled1 != 0) {
        AmbientOcclusionEnabled1 = other.AmbientOcclusionEnabled1;
      }
      if (other.MotionBlurEnabled1 != 0) {
        MotionBlurEnabled1 = other.MotionBlurEnabled1;
      }
      if (other.AntialiasingEnabled1 != 0) {
        AntialiasingEnabled1 = other.AntialiasingEnabled1;
      }
      if (other.ReflectionEnabled1 != 0) {
        ReflectionEnabled1 = other.ReflectionEnabled1;
      }
      if (other.VsyncEnabled1 != 0) {
        VsyncEnabled1 = other.VsyncEnabled1;
      }
      if (other.TextureQuality1 != 0) {
        TextureQuality1 = other.TextureQuality1;
      }
      if (other.EffectsQuality1 != 0) {
        EffectsQuality1 = other.EffectsQuality1;
      }
      if (other.HighQualityUIEnabled1 != 0) {
        HighQualityUIEnabled1 = other.HighQualityUIEnabled1;
      }
      if (other.BloomQuality1 != 0) {
        BloomQuality1 = other.BloomQuality1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. If a tag appears more than
      // once, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and discarded, and so is a known field number sent with
            // another wire type, because its tag then differs from the case labels.
            input.SkipLastField();
            break;
          // Each case label is the same tag WriteTo writes for that field, so a change to a field
          // number has to change both places.
          case 8: {
            TerrainQuality1 = input.ReadInt32();
            break;
          }
          case 16: {
            TreeQuality1 = input.ReadInt32();
            break;
          }
          case 24: {
            MeshQuality1 = input.ReadInt32();
            break;
          }
          case 32: {
            LightingQuality1 = input.ReadInt32();
            break;
          }
          case 40: {
            ShadowQuality1 = input.ReadInt32();
            break;
          }
          case 48: {
            VolumetricQuality1 = input.ReadInt32();
            break;
          }
          case 56: {
            AmbientOcclusionEnabled1 = input.ReadInt32();
            break;
          }
          case 64: {
            MotionBlurEnabled1 = input.ReadInt32();
            break;
          }
          case 72: {
            AntialiasingEnabled1 = input.ReadInt32();
            break;
          }
          case 80: {
            ReflectionEnabled1 = input.ReadInt32();
            break;
          }
          case 88: {
            VsyncEnabled1 = input.ReadInt32();
            break;
          }
          case 96: {
            TextureQuality1 = input.ReadInt32();
            break;
          }
          case 104: {
            EffectsQuality1 = input.ReadInt32();
            break;
          }
          case 112: {
            HighQualityUIEnabled1 = input.ReadInt32();
            break;
          }
          // Tag 120 is the highest one expected and maps back to field 15.
          case 120: {
            BloomQuality1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
#endregion
