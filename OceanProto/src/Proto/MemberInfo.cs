/*
 * Describes one group member as a protobuf-net message: id, name, flags of type
 * Ocean.Data.Group.MemberFlags and an infamy count under tags 1 to 4; it declares no Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MemberInfo")]
    public partial class MemberInfo : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        /// <summary>
        /// Defaults to empty text, not null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"name")]
        public string name { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"flags")]
        public global::Ocean.Data.Group.MemberFlags flags { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"infamy")]
        public uint infamy { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
