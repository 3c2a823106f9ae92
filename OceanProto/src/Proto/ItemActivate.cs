/*
 * Carries an activation record as a protobuf-net message: player and skill numbers, a cooldown
 * end, position and velocity vectors, gravity, a timestamp, two optional counters and a list of
 * angles, under tags 1 to 10.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ItemActivate")]
    public partial class ItemActivate : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"player_id")]
        public uint player_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"skill_index")]
        public uint skill_index { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"cooldown_end")]
        public uint cooldown_end { get; set; }

        /// <summary>
        /// position and velocity have no initializer, so on a new instance they hold their type's
        /// default until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"position")]
        public Vector3 position { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"velocity")]
        public Vector3 velocity { get; set; }

        /// <summary>
        /// A float is always written as four fixed bytes on the wire, whatever its value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"gravity")]
        public float gravity { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"timestamp")]
        public uint timestamp { get; set; }

        /// <summary>
        /// userdata and activation_sequence are the only optional fields here; every other scalar
        /// reads 0 when unset, with no way to detect absence.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"userdata")]
        public uint userdata { get { return __pbn__userdata ?? 0; } set { __pbn__userdata = value; } }
        public bool userdataSpecified { get { return __pbn__userdata != null; } set { if (!value) __pbn__userdata = null; else if (__pbn__userdata == null) __pbn__userdata = 0; } }
        private uint? __pbn__userdata;

        [global::ProtoBuf.ProtoMember(9, Name = @"activation_sequence")]
        public uint activation_sequence { get { return __pbn__activation_sequence ?? 0; } set { __pbn__activation_sequence = value; } }
        public bool activation_sequenceSpecified { get { return __pbn__activation_sequence != null; } set { if (!value) __pbn__activation_sequence = null; else if (__pbn__activation_sequence == null) __pbn__activation_sequence = 0; } }
        private uint? __pbn__activation_sequence;

        /// <summary>
        /// Starts empty; the attribute sets no packing option, and decoded floats are appended in
        /// the order they arrive.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"angles")]
        public global::System.Collections.Generic.List<float> angles { get; set; } = new global::System.Collections.Generic.List<float>();

        public enum Opcode
        {
            OPCODE = 480,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
