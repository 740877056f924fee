/*
 * Wraps a single optional NestedClass sub-message as a protobuf message, where null means absent.
 * Writing emits it under tag 10 only when it is present. Reading and merging merge into an
 * existing instance, creating one when needed. Cloning deep-copies the sub-message.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects;

public sealed class RectHolderDataContract : pb::IMessage<RectHolderDataContract>
{
    public const int Rect1FieldNumber = 1;

    /// <summary>
    /// Null means absent, and the setter accepts null, which removes the field from output,
    /// equality and the hash.
    /// </summary>
    private NestedClass rect1_ = null;

    public NestedClass Rect1
    {
        get
        {
            return rect1_;
        }
        set
        {
            rect1_ = value;
        }
    }

    public override bool Equals(object other)
    {
        return this.Equals(other as RectHolderDataContract);
    }

    public bool Equals(RectHolderDataContract other)
    {
        if (other == null)
        {
            return false;
        }

        if (object.ReferenceEquals(other, this))
        {
            return true;
        }

        // Two holders are equal when both sub-messages are null or when NestedClass.Equals finds
        // them equal.
        return object.Equals(this.Rect1, other.Rect1);
    }

    public override int GetHashCode()
    {
        int hash = 1;
        if (this.rect1_ != null)
        {
            // Without a sub-message the hash stays at 1, so every empty holder hashes the same.
            hash ^= this.Rect1.GetHashCode();
        }
        return hash;
    }

    public override string ToString()
    {
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output)
    {
        if (this.rect1_ != null)
        {
            output.WriteRawTag(10);
            // Tag 10 is (1 << 3) | 2, a length-delimited field 1, and WriteMessage follows it with
            // the length and then the content.
            output.WriteMessage(this.Rect1);
        }
    }

    public int CalculateSize()
    {
        int size = 0;
        if (this.rect1_ != null)
        {
            // The size is 1 tag byte plus the length prefix and the sub-message's size, and it is
            // 0 when the sub-message is absent, matching WriteTo.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(this.Rect1);
        }
        return size;
    }

    public void MergeFrom(RectHolderDataContract other)
    {
        if (other == null)
        {
            return;
        }
        // A merge never removes an existing sub-message, and a null source leaves this one
        // unchanged.
        if (other.rect1_ != null)
        {
            if (this.rect1_ == null)
            {
                this.rect1_ = new NestedClass();
            }
            this.Rect1.MergeFrom(other.Rect1);
        }
    }

    public void MergeFrom(pb::CodedInputStream input)
    {
        // ReadTag returns 0 at the end of input. Any tag other than 10 is skipped and dropped.
        while (input.ReadTag() is var tag and not 0u)
        {
            if (tag != 10U)
            {
                input.SkipLastField();
            }
            else
            {
                if (this.rect1_ == null)
                {
                    this.rect1_ = new NestedClass();
                }
                // Repeated occurrences of tag 10 merge into the same instance, so the fields they
                // carry accumulate rather than replace one another.
                input.ReadMessage(this.rect1_);
            }
        }
    }

    private static readonly pb::MessageParser<RectHolderDataContract> _parser = new pb::MessageParser<RectHolderDataContract>(() => new RectHolderDataContract());

    public static pb::MessageParser<RectHolderDataContract> Parser
    {
        get
        {
            return _parser;
        }
    }

    public static MessageDescriptor Descriptor
    {
        get
        {
            // Returns the descriptor at this message's position in the DataObjectsReflection
            // message list.
            return DataObjectsReflection.Descriptor.MessageTypes[319];
        }
    }

    MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }

    public RectHolderDataContract Clone()
    {
        return new RectHolderDataContract(this);
    }

    public RectHolderDataContract()
    {
    }

    public RectHolderDataContract(RectHolderDataContract other) : this()
    {
        // Deep-copies the sub-message so edits to the copy leave the source unchanged; other must
        // not be null.
        this.Rect1 = ((other.rect1_ != null) ? other.Rect1.Clone() : null);
    }
}
