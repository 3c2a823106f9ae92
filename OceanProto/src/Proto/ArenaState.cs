/*
 * Pairs an arena phase from the State enum with a frame id, sent as one protobuf-net message under
 * its opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ArenaState")]
    public partial class ArenaState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// PRE_BATTLE is 0, so that state is the default and is omitted when written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"state")]
        public State state { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"end_frame_id")]
        public uint end_frame_id { get; set; }

        public enum Opcode
        {
            OPCODE = 212,
        }

        // Other names the code uses for a value are aliases of its first name.
        public enum State
        {
            /// <summary>
            /// Because aliases share values, a switch cannot list both PRE_BATTLE and STARTING_UP,
            /// and Enum.ToString on 0 may return either name.
            /// </summary>
            PRE_BATTLE = 0,
            STARTING_UP = PRE_BATTLE,
            BATTLE = 1,
            Running = BATTLE,
            BATTLE_HAS_ENDED = 2,
            POST_BATTLE = 3,
            ROUND_RESULTS = POST_BATTLE,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
