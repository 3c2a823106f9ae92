/*
 * Message carrying one Leaderboard.Type value in field 1 and an Opcode enum whose single member is
 * 620. The extension hook keeps fields this contract does not know, so they survive a read
 * followed by a write.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"OpenLeaderboard")]
    public partial class OpenLeaderboard : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"type")]
        public Leaderboard.Type type { get; set; }

        public enum Opcode
        {
            OPCODE = 620,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
