/*
 * Declares a protobuf-net message with a single uint, crew_member_id, as field 1, tagged Opcode
 * 670, with extension storage for unrecognized fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"TrainCrew")]
    public partial class TrainCrew : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"crew_member_id")]
        public uint crew_member_id { get; set; }

        public enum Opcode
        {
            OPCODE = 670,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
