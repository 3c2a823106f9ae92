/*
 * Message with opcode 646 naming a single item by an unsigned transient_id in field 1. Only one id
 * fits in a message, so selling several items takes several messages.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SellItem")]
    public partial class SellItem : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"transient_id")]
        public uint transient_id { get; set; }

        public enum Opcode
        {
            OPCODE = 646,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
