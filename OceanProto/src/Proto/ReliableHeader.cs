/*
 * Message with no declared fields and no opcode. Its only state is the extension store, which
 * keeps unknown fields for round-tripping.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ReliableHeader")]
    public partial class ReliableHeader : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
