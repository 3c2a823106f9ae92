/*
 * Field-less protobuf-net message with opcode 2, far below the 452–475 range of the other messages
 * here.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Hello")]
    public partial class Hello : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 2,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
