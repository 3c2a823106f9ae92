/*
 * Declares a protobuf-net message with no data fields, tagged with Opcode 655, which keeps
 * unrecognized wire fields as extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ShareItem")]
    public partial class ShareItem : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 655,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
