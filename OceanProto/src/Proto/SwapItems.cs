/*
 * Declares a protobuf-net message with two uint fields, transient_id_a and transient_id_b as
 * fields 1 and 2, tagged Opcode 667, with extension storage for unknown fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SwapItems")]
    public partial class SwapItems : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"transient_id_a")]
        public uint transient_id_a { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"transient_id_b")]
        public uint transient_id_b { get; set; }

        public enum Opcode
        {
            OPCODE = 667,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
