/*
 * Message with opcode 474 carrying three uints: an object id, a latency and a from_frame value.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"InputLatency")]
    public partial class InputLatency : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"object_id")]
        public uint object_id { get; set; }

        /// <summary>
        /// latency and from_frame have no presence flags, so a sent 0 and a missing value both read
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"latency")]
        public uint latency { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"from_frame")]
        public uint from_frame { get; set; }

        public enum Opcode
        {
            OPCODE = 474,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
