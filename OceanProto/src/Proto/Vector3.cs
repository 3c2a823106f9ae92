/*
 * Declares a protobuf-net triple of floats, x, y and z, as fields 1 to 3, with extension storage
 * for unknown fields. It has no Opcode enum of its own.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Vector3")]
    public partial class Vector3 : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"x")]
        public float x { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"y")]
        public float y { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"z")]
        public float z { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
