/*
 * Declares no data fields, only a nested IsEmpty enum and the Opcode number paired with this type;
 * any field in incoming data lands in the extension store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MapReady")]
    public partial class MapReady : global::ProtoBuf.IExtensible
    {
        public enum IsEmpty
        {
        }

        public enum Opcode
        {
            OPCODE = 610,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
