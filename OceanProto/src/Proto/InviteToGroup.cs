/*
 * Names a group kind and a user number under protobuf-net field tags 1 and 2, with the Opcode
 * number paired with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"InviteToGroup")]
    public partial class InviteToGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Protobuf encodes an enum as its integer value, so renumbering members of
        /// Ocean.Data.Group.Type changes what peers read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"group_type")]
        public global::Ocean.Data.Group.Type group_type { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"user")]
        public uint user { get; set; }

        public enum Opcode
        {
            OPCODE = 478,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
