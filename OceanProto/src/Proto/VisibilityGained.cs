/*
 * Declares a protobuf-net message with ship_id and timestamp as uint fields 1 and 2, plus optional
 * raw bytes in ship_phys_update as field 3, tagged Opcode 675.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"VisibilityGained")]
    public partial class VisibilityGained : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"ship_id")]
        public uint ship_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"timestamp")]
        public uint timestamp { get; set; }

        /// <summary>
        /// Unlike the optional numeric fields in the other messages, this getter returns null, not
        /// an empty value, while field 3 is unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"ship_phys_update")]
        public byte[] ship_phys_update { get { return __pbn__ship_phys_update; } set { __pbn__ship_phys_update = value; } }
        /// <summary>
        /// Setting the flag true on an unset field stores a zero-length array, so the field then
        /// counts as specified but holds no bytes.
        /// </summary>
        public bool ship_phys_updateSpecified { get { return __pbn__ship_phys_update != null; } set { if (!value) __pbn__ship_phys_update = null; else if (__pbn__ship_phys_update == null) __pbn__ship_phys_update = new byte[0]; } }
        private byte[] __pbn__ship_phys_update;

        public enum Opcode
        {
            OPCODE = 675,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
