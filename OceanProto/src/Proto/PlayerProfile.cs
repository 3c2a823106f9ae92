/*
 * Message describing a player's profile: a name, numeric counters, a 30-day win rate, lists of
 * favourite ship and item ids, and a list of nested Achievement entries that each pair an id with
 * a count. Numbers start at 0, the name starts empty and every list starts empty, so a new or
 * sparsely filled profile can be read without null checks on those members. The opcode is 625.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"PlayerProfile")]
    public partial class PlayerProfile : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"user_id")]
        public uint user_id { get; set; }

        /// <summary>
        /// name defaults to an empty string instead of null, so a profile received without a name
        /// reads as empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"name")]
        public string name { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"battle_count")]
        public uint battle_count { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"win_count")]
        public uint win_count { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"kills")]
        public uint kills { get; set; }

        /// <summary>
        /// Kept as a plain float. This class applies no range or consistency rule linking it to
        /// battle_count or win_count.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"win_rate_30d")]
        public float win_rate_30d { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"infamy")]
        public uint infamy { get; set; }

        [global::ProtoBuf.ProtoMember(8, Name = @"favourite_ships")]
        public global::System.Collections.Generic.List<uint> favourite_ships { get; set; } = new global::System.Collections.Generic.List<uint>();

        [global::ProtoBuf.ProtoMember(9, Name = @"favourite_items")]
        public global::System.Collections.Generic.List<uint> favourite_items { get; set; } = new global::System.Collections.Generic.List<uint>();

        /// <summary>
        /// Each Achievement is its own nested message with its own extension store, so unknown
        /// fields inside one entry round-trip with that entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"achievements")]
        public global::System.Collections.Generic.List<Achievement> achievements { get; set; } = new global::System.Collections.Generic.List<Achievement>();

        [global::ProtoBuf.ProtoContract(Name = @"Achievement")]
        public partial class Achievement : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Nothing in this class stops two entries from sharing the same id.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"id")]
            public uint id { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"count")]
            public uint count { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        public enum Opcode
        {
            OPCODE = 625,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
