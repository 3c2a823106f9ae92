/*
 * Declares a protobuf-net message with a single uint, ship_id, as field 1, tagged Opcode 676, with
 * extension storage for unrecognized fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"VisibilityLost")]
    public partial class VisibilityLost : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"ship_id")]
        public uint ship_id { get; set; }

        public enum Opcode
        {
            OPCODE = 676,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
