/*
 * Declares a protobuf-net message with no data fields, only an Encoding enum whose single member
 * TYPE is 1, an Opcode of 657, and extension storage.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ShipPhysUpdate")]
    public partial class ShipPhysUpdate : global::ProtoBuf.IExtensible
    {
        public enum Encoding
        {
            TYPE = 1,
        }

        public enum Opcode
        {
            OPCODE = 657,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
