/*
 * Message pairing a resource type from Ocean.Data.ResourceType.Type with an unsigned amount. It
 * has no opcode and appears as list entries inside OpenResult.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Resource")]
    public partial class Resource : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"type")]
        public global::Ocean.Data.ResourceType.Type type { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"amount")]
        public uint amount { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
