/*
 * Declares a protobuf-net message with no data fields, tagged Opcode 661, which keeps unknown wire
 * fields as extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ShowMap")]
    public partial class ShowMap : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 661,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
