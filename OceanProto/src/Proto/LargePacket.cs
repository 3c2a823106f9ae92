/*
 * Wraps a nested payload as a protobuf-net message: an optional nested opcode, the raw bytes of
 * the nested data and a remaining count, under tags 1 to 3, with its own Opcode number.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"LargePacket")]
    public partial class LargePacket : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Optional: nested_opcodeSpecified tells an absent value apart from an explicit 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"nested_opcode")]
        public uint nested_opcode { get { return __pbn__nested_opcode ?? 0; } set { __pbn__nested_opcode = value; } }
        public bool nested_opcodeSpecified { get { return __pbn__nested_opcode != null; } set { if (!value) __pbn__nested_opcode = null; else if (__pbn__nested_opcode == null) __pbn__nested_opcode = 0; } }
        private uint? __pbn__nested_opcode;

        /// <summary>
        /// Has no initializer, so this stays null until assigned or read from input.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"nested_data")]
        public byte[] nested_data { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"remaining")]
        public uint remaining { get; set; }

        public enum Opcode
        {
            OPCODE = 3,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
