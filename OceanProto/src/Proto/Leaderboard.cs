/*
 * Holds a ranked list as a protobuf-net message: a Type choosing players or guilds, and a repeated
 * list of nested Entry records, each giving id, rank, name, captain level, points, country and
 * optional guild details.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Leaderboard")]
    public partial class Leaderboard : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An unset type reads as PLAYERS because that member has value 0, the default of any enum.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"type")]
        public Type type { get; set; }

        /// <summary>
        /// Starts empty, so a leaderboard with no entries writes no entry fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"entries")]
        public global::System.Collections.Generic.List<Entry> entries { get; set; } = new global::System.Collections.Generic.List<Entry>();

        [global::ProtoBuf.ProtoContract(Name = @"Entry")]
        public partial class Entry : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Entry numbers its tags within itself, so its tag 1 does not clash with the outer
            /// message's tag 1.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"id")]
            public uint id { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"rank")]
            public uint rank { get; set; }

            /// <summary>
            /// Strings in Entry default to empty, so a fresh Entry gives empty text rather than
            /// null for name, country, guild name and guild tag.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, Name = @"name")]
            public string name { get; set; } = "";

            [global::ProtoBuf.ProtoMember(4, Name = @"captain_level")]
            public uint captain_level { get; set; }

            [global::ProtoBuf.ProtoMember(5, Name = @"points")]
            public uint points { get; set; }

            [global::ProtoBuf.ProtoMember(6, Name = @"country")]
            public string country { get; set; } = "";

            /// <summary>
            /// The only Entry field with presence tracking: when unset, guild_idSpecified is false
            /// while guild_id reads 0, so check the flag before treating 0 as an id.
            /// </summary>
            [global::ProtoBuf.ProtoMember(7, Name = @"guild_id")]
            public ulong guild_id { get { return __pbn__guild_id ?? 0; } set { __pbn__guild_id = value; } }
            public bool guild_idSpecified { get { return __pbn__guild_id != null; } set { if (!value) __pbn__guild_id = null; else if (__pbn__guild_id == null) __pbn__guild_id = 0; } }
            private ulong? __pbn__guild_id;

            [global::ProtoBuf.ProtoMember(8, Name = @"guild_name")]
            public string guild_name { get; set; } = "";

            [global::ProtoBuf.ProtoMember(9, Name = @"guild_tag")]
            public string guild_tag { get; set; } = "";

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        public enum Type
        {
            PLAYERS = 0,
            GUILDS = 1,
        }

        public enum Opcode
        {
            OPCODE = 604,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
