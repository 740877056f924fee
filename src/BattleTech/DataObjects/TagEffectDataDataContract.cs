/*
 * Wraps a tag list as a protobuf message whose only field is a FlattenedArray at field number 1. A
 * null field means absent: it is not hashed, written or sized. MergeFrom(CodedInputStream) merges
 * each occurrence into the existing list and discards any other field. Clone and the copy
 * constructor give the copy its own cloned list.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
  public sealed class TagEffectDataDataContract : IMessage<TagEffectDataDataContract>, IMessage, IEquatable<TagEffectDataDataContract>, IDeepCloneable<TagEffectDataDataContract>
  {
    public const int TagList1FieldNumber = 1;
    private FlattenedArray tagList1_;
    private static readonly MessageParser<TagEffectDataDataContract> _parser = new MessageParser<TagEffectDataDataContract>(() => new TagEffectDataDataContract());

    [DebuggerNonUserCode]
    public static MessageParser<TagEffectDataDataContract> Parser
    {
      get
      {
        return TagEffectDataDataContract._parser;
      }
    }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor
    {
      get
      {
        // This is the next position after StatisticEffectDataDataContract's index in the same
        // descriptor list, so the index must track that list's order.
        return DataObjectsReflection.Descriptor.MessageTypes[623];
      }
    }

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor
    {
      get
      {
        return TagEffectDataDataContract.Descriptor;
      }
    }

    [DebuggerNonUserCode]
    public TagEffectDataDataContract()
    {
    }

    [DebuggerNonUserCode]
    public TagEffectDataDataContract(TagEffectDataDataContract other)
      : this()
    {
      // The copy receives a clone of the list, not the source's reference, and a null list stays
      // null.
      this.TagList1 = other.tagList1_ != null ? other.TagList1.Clone() : null;
    }

    [DebuggerNonUserCode]
    public TagEffectDataDataContract Clone()
    {
      return new TagEffectDataDataContract(this);
    }

    [DebuggerNonUserCode]
    public FlattenedArray TagList1
    {
      get
      {
        return this.tagList1_;
      }
      set
      {
        this.tagList1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other)
    {
      return this.Equals(other as TagEffectDataDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(TagEffectDataDataContract other)
    {
      if (other == null)
        return false;
      if (other == this)
        return true;
      // object.Equals treats two null lists as equal and defers to FlattenedArray's Equals
      // otherwise.
      return object.Equals(this.TagList1, other.TagList1);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode()
    {
      int hash = 1;
      if (this.tagList1_ != null)
        hash ^= this.TagList1.GetHashCode();
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString()
    {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output)
    {
      // With no list set, nothing is written and CalculateSize returns 0, so an empty message
      // serializes to zero bytes.
      if (this.tagList1_ == null)
        return;
      // 10 is field 1 with length-delimited wire type 2, followed by the list's size and its
      // bytes.
      output.WriteRawTag(10);
      output.WriteMessage(this.TagList1);
    }

    [DebuggerNonUserCode]
    public int CalculateSize()
    {
      int size = 0;
      if (this.tagList1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.TagList1);
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(TagEffectDataDataContract other)
    {
      // A null source, or a source without a list, changes nothing. Otherwise the source list is
      // merged into this one, which is created empty first if absent.
      if (other == null || other.tagList1_ == null)
        return;
      if (this.tagList1_ == null)
        this.tagList1_ = new FlattenedArray();
      this.TagList1.MergeFrom(other.TagList1);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input)
    {
      uint tag;
      while ((tag = input.ReadTag()) != 0U)
      {
        // Any tag other than 10 is skipped and discarded. Repeated tag-10 entries merge into the
        // same FlattenedArray instead of replacing it.
        if ((int) tag != 10)
        {
          input.SkipLastField();
        }
        else
        {
          if (this.tagList1_ == null)
            this.tagList1_ = new FlattenedArray();
          input.ReadMessage(this.tagList1_);
        }
      }
    }
  }
}
