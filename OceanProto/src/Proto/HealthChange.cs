/*
 * Message with opcode 466 pairing a uint object id with a signed amount.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"HealthChange")]
    public partial class HealthChange : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"object_id")]
        public uint object_id { get; set; }

        /// <summary>
        /// Signed int, so the value can be negative. protobuf-net writes int as a plain varint, so
        /// a negative amount such as -5 takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"amount")]
        public int amount { get; set; }

        public enum Opcode
        {
            OPCODE = 466,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
