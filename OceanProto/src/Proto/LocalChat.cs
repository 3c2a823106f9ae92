/*
 * Declares no data fields, only a nested Scope enum and the Opcode number paired with this type;
 * any field in incoming data lands in the extension store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"LocalChat")]
    public partial class LocalChat : global::ProtoBuf.IExtensible
    {
        public enum Scope
        {
        }

        public enum Opcode
        {
            OPCODE = 609,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
