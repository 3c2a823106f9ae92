/*
 * Returns a list of unsigned ids under its opcode, one list entry per value.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"BuyResult")]
    public partial class BuyResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Not marked IsPacked, so protobuf-net writes each id as its own tag-1 field; duplicates
        /// and order are kept as sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"transient_id")]
        public global::System.Collections.Generic.List<uint> transient_id { get; set; } = new global::System.Collections.Generic.List<uint>();

        public enum Opcode
        {
            OPCODE = 218,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
