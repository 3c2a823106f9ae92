/*
 * Declares a protobuf-net message with two uint fields, target_id as field 1 and source_id as
 * field 2, tagged Opcode 664, with extension storage.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SlotPerk")]
    public partial class SlotPerk : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"target_id")]
        public uint target_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"source_id")]
        public uint source_id { get; set; }

        public enum Opcode
        {
            OPCODE = 664,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
