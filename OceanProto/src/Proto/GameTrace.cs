/*
 * Field-less protobuf-net message with a nested Event enum and no opcode. Unknown fields read from
 * the wire are held in its extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GameTrace")]
    public partial class GameTrace : global::ProtoBuf.IExtensible
    {
        public enum Event
        {
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
