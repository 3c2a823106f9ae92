/*
 * Describes one crew member as a nested protobuf-net message: id, level, two talent lists and two
 * optional finish times. The finish times keep a nullable backing field with a matching Specified
 * flag, so an unset time and a time of 0 stay distinct on the wire, unlike the plain uint fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CrewMember")]
    public partial class CrewMember : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"level")]
        public uint level { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"training_finishes_at")]
        public uint training_finishes_at { get { return __pbn__training_finishes_at ?? 0; } set { __pbn__training_finishes_at = value; } }
        /// <summary>
        /// protobuf-net writes the field only when this is true; setting true on an unset field
        /// stores 0, and setting false clears it. For example, assigning training_finishes_at = 0
        /// makes it true, so a 0 is written.
        /// </summary>
        public bool training_finishes_atSpecified { get { return __pbn__training_finishes_at != null; } set { if (!value) __pbn__training_finishes_at = null; else if (__pbn__training_finishes_at == null) __pbn__training_finishes_at = 0; } }
        private uint? __pbn__training_finishes_at;

        [global::ProtoBuf.ProtoMember(4, Name = @"talents")]
        public global::System.Collections.Generic.List<uint> talents { get; set; } = new global::System.Collections.Generic.List<uint>();

        [global::ProtoBuf.ProtoMember(5, Name = @"respec_finishes_at")]
        public uint respec_finishes_at { get { return __pbn__respec_finishes_at ?? 0; } set { __pbn__respec_finishes_at = value; } }
        /// <summary>
        /// Works like training_finishes_atSpecified, for the respec time.
        /// </summary>
        public bool respec_finishes_atSpecified { get { return __pbn__respec_finishes_at != null; } set { if (!value) __pbn__respec_finishes_at = null; else if (__pbn__respec_finishes_at == null) __pbn__respec_finishes_at = 0; } }
        private uint? __pbn__respec_finishes_at;

        [global::ProtoBuf.ProtoMember(6, Name = @"respec_talents")]
        public global::System.Collections.Generic.List<uint> respec_talents { get; set; } = new global::System.Collections.Generic.List<uint>();

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
