/*
 * Declares a field-less protobuf-net message; its opcode is the entire signal, and an instance
 * with no extension data serializes to an empty body.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CancelMatchmaking")]
    public partial class CancelMatchmaking : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 221,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
