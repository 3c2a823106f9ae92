/*
 * Carries a buff record as a protobuf-net message: its id, skill index, effect id, target and
 * optional source player, start time and duration under tags 1 to 7, with the Opcode number paired
 * with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"NewBuff")]
    public partial class NewBuff : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"skill_index")]
        public uint skill_index { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"effect_id")]
        public uint effect_id { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"target_player")]
        public uint target_player { get; set; }

        /// <summary>
        /// source_player alone is optional; when source_playerSpecified is false the getter still
        /// returns 0, so 0 is not a reliable sign of absence.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"source_player")]
        public uint source_player { get { return __pbn__source_player ?? 0; } set { __pbn__source_player = value; } }
        public bool source_playerSpecified { get { return __pbn__source_player != null; } set { if (!value) __pbn__source_player = null; else if (__pbn__source_player == null) __pbn__source_player = 0; } }
        private uint? __pbn__source_player;

        /// <summary>
        /// start_time and duration are plain uints, so 0 reads the same as unset and the message
        /// states no unit for them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"start_time")]
        public uint start_time { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"duration")]
        public uint duration { get; set; }

        public enum Opcode
        {
            OPCODE = 616,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
