/*
 * Message with opcode 628 carrying an id and an effect id, plus two optional unsigned fields,
 * userdata and activation_sequence. Each optional field is backed by a nullable field with a
 * Specified flag.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ProjectileCreate")]
    public partial class ProjectileCreate : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"effect_id")]
        public uint effect_id { get; set; }

        /// <summary>
        /// userdata reads as 0 when absent. Only userdataSpecified shows whether a sender actually
        /// supplied it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"userdata")]
        public uint userdata { get { return __pbn__userdata ?? 0; } set { __pbn__userdata = value; } }
        public bool userdataSpecified { get { return __pbn__userdata != null; } set { if (!value) __pbn__userdata = null; else if (__pbn__userdata == null) __pbn__userdata = 0; } }
        private uint? __pbn__userdata;

        /// <summary>
        /// activation_sequence follows the same rule: assigning it, even to 0, makes it serialize,
        /// and clearing its Specified flag removes it again.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"activation_sequence")]
        public uint activation_sequence { get { return __pbn__activation_sequence ?? 0; } set { __pbn__activation_sequence = value; } }
        public bool activation_sequenceSpecified { get { return __pbn__activation_sequence != null; } set { if (!value) __pbn__activation_sequence = null; else if (__pbn__activation_sequence == null) __pbn__activation_sequence = 0; } }
        private uint? __pbn__activation_sequence;

        public enum Opcode
        {
            OPCODE = 628,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
