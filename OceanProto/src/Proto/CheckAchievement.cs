/*
 * Names one achievement by id in a single-field protobuf-net message; an id of 0 is not written,
 * so an absent id and 0 read back the same.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CheckAchievement")]
    public partial class CheckAchievement : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"achievement_id")]
        public uint achievement_id { get; set; }

        public enum Opcode
        {
            OPCODE = 227,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
