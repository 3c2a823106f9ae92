/*
 * Message with neither fields nor an opcode. Only the extension store holds data, keeping unknown
 * fields so they are re-emitted on write.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"RayStatus")]
    public partial class RayStatus : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
