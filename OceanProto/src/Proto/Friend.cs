/*
 * Field-less protobuf-net message with a nested Status enum and no opcode. Unknown fields read
 * from the wire are held in its extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Friend")]
    public partial class Friend : global::ProtoBuf.IExtensible
    {
        public enum Status
        {
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
