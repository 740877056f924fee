/*
 * Represents a protobuf message with no fields. Every instance writes zero bytes and equals every
 * other non-null instance. Parsing reads and discards whatever fields it meets. The static parser
 * supplies fresh instances, the descriptor is fetched by position from DataObjectsReflection, and
 * ToString goes through the diagnostic JSON formatter.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects
{
    public sealed class AlwaysTrueConditionalDataContract : IMessage<AlwaysTrueConditionalDataContract>, IMessage, IEquatable<AlwaysTrueConditionalDataContract>, IDeepCloneable<AlwaysTrueConditionalDataContract>
    {
        private static readonly MessageParser<AlwaysTrueConditionalDataContract> _parser = new MessageParser<AlwaysTrueConditionalDataContract>(() => new AlwaysTrueConditionalDataContract());

        [DebuggerNonUserCode]
        public static MessageParser<AlwaysTrueConditionalDataContract> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // The descriptor is looked up by position, so this index has to stay in step with the
            // order of message types in DataObjectsReflection's descriptor. A shifted index would
            // describe a different message.
            get { return DataObjectsReflection.Descriptor.MessageTypes[61]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public AlwaysTrueConditionalDataContract()
        {
        }

        [DebuggerNonUserCode]
        public AlwaysTrueConditionalDataContract(AlwaysTrueConditionalDataContract other) : this()
        {
        }

        [DebuggerNonUserCode]
        public AlwaysTrueConditionalDataContract Clone()
        {
            return new AlwaysTrueConditionalDataContract(this);
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as AlwaysTrueConditionalDataContract);
        }

        [DebuggerNonUserCode]
        public bool Equals(AlwaysTrueConditionalDataContract other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // With no fields to compare, any two non-null instances are equal, and that is why
            // GetHashCode returns the same constant for all of them.
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            return 1;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            return 0;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(AlwaysTrueConditionalDataContract other)
        {
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            // ReadTag returns 0 at the end of the input, which ends the loop. Every field found is
            // skipped, so nothing read is kept and the instance stays empty.
            while (input.ReadTag() != 0)
            {
                input.SkipLastField();
            }
        }
    }
}
