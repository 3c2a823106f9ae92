/*
 * Carries one int index under message number 204.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ActiveShip")]
    public partial class ActiveShip : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A signed int; with protobuf's default varint encoding a negative index takes ten bytes
        /// on the wire, and an unset index reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"index")]
        public int index { get; set; }

        public enum Opcode
        {
            OPCODE = 204,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
