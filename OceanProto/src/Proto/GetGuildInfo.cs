/*
 * Message with opcode 457 carrying a single 64-bit group id.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GetGuildInfo")]
    public partial class GetGuildInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// FixedSize makes this a fixed64 field: it always takes eight bytes on the wire instead of
        /// a varint, even for small ids.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong Group { get; set; }

        public enum Opcode
        {
            OPCODE = 457,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
