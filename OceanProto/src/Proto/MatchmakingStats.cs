/*
 * Carries a queue size and an average wait under protobuf-net tags 1 and 2, plus the Opcode number
 * paired with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MatchmakingStats")]
    public partial class MatchmakingStats : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"players_in_queue")]
        public uint players_in_queue { get; set; }

        /// <summary>
        /// A 32-bit float written as four fixed bytes, unlike the varint count at tag 1; both read
        /// 0 when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"average_wait_time")]
        public float average_wait_time { get; set; }

        public enum Opcode
        {
            OPCODE = 613,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
