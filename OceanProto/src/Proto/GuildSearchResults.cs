/*
 * Message with opcode 465 returning a list of nested Guild entries. Each entry has a fixed64
 * address, group properties and three uint counts. A nested SearchStatus enum with no members is
 * also declared. Both the outer and the nested contracts keep unknown fields in their own
 * extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GuildSearchResults")]
    public partial class GuildSearchResults : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts empty, never null; decoding appends each Guild in wire order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"guilds")]
        public global::System.Collections.Generic.List<Guild> guilds { get; set; } = new global::System.Collections.Generic.List<Guild>();

        [global::ProtoBuf.ProtoContract(Name = @"Guild")]
        public partial class Guild : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// FixedSize makes the address fixed64, always eight bytes.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"address", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public ulong address { get; set; }

            /// <summary>
            /// Null unless set or decoded.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"properties")]
            public global::Ocean.Data.Group.Properties properties { get; set; }

            /// <summary>
            /// rating, member_count and capacity are plain uints that read 0 when absent. Nothing
            /// here checks that member_count stays within capacity.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, Name = @"rating")]
            public uint rating { get; set; }

            [global::ProtoBuf.ProtoMember(4, Name = @"member_count")]
            public uint member_count { get; set; }

            [global::ProtoBuf.ProtoMember(5, Name = @"capacity")]
            public uint capacity { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        public enum Opcode
        {
            OPCODE = 465,
        }

        public enum SearchStatus
        {
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
