/*
 * Describes a segment by two Vector3 end points, a and b under protobuf-net tags 1 and 2; unlike
 * message types with an Opcode, it declares no Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Line3")]
    public partial class Line3 : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"a")]
        public Vector3 a { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"b")]
        public Vector3 b { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
