/*
 * Exposes one static protobuf FileDescriptor through a read-only property, so every caller reads
 * the same stored field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  /// <summary>Holder for reflection information generated from DataObjects.proto</summary>
  public static partial class DataObjectsReflection {
    #region Descriptor
    private static pbr::FileDescriptor descriptor;
    /// <summary>
    /// The getter does no lazy setup and returns whatever the field holds when read, which is null
    /// until something assigns it.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
  }
}

#endregion Designer generated code
