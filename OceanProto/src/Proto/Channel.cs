/*
 * Groups three enums under a message that has no fields and no opcode; serialized, a Channel
 * carries nothing but extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Channel")]
    public partial class Channel : global::ProtoBuf.IExtensible
    {
        public enum Reliability
        {
            UNRELIABLE = 0,
            RELIABLE = 1,
        }

        public enum Semantic
        {
            Default = 0,
            /// <summary>
            /// Equal in value to Reliability.RELIABLE but a distinct enum type, so the two need an
            /// explicit cast to compare.
            /// </summary>
            RELIABLE = 1,
            Position = 2,
            Critical = 3,
        }

        public enum State
        {
            OPEN = 0,
            BROKEN = 1,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
