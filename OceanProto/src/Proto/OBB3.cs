/*
 * Describes an oriented box as a protobuf-net message: an AABB3 under tag 1 and a Quaternion
 * orientation under tag 2, with no Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"OBB3")]
    public partial class OBB3 : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"aabb")]
        public AABB3 aabb { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"orientation")]
        public Quaternion orientation { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
