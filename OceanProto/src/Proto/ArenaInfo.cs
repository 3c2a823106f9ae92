/*
 * Describes arena teams as nested protobuf-net messages: ArenaInfo holds a list of Team, each Team
 * holds a list of Player, and each Player carries one participant's id, name, ship, guild, captain
 * level and country. The nested Team and Player types are distinct from the same-named ones in
 * ArenaResult, so the two messages cannot share instances. Unlike most messages here it declares
 * no Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ArenaInfo")]
    public partial class ArenaInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Team here binds to ArenaInfo.Team, the nested type, and the list keeps the order the
        /// entries had on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"teams")]
        public global::System.Collections.Generic.List<Team> teams { get; set; } = new global::System.Collections.Generic.List<Team>();

        [global::ProtoBuf.ProtoContract(Name = @"Player")]
        public partial class Player : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"user_id")]
            public uint user_id { get; set; }

            /// <summary>
            /// Strings are UTF-8 on the wire; an unset name stays null rather than empty, and
            /// protobuf-net writes nothing for a null string.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"name")]
            public string name { get; set; }

            [global::ProtoBuf.ProtoMember(3, Name = @"ship")]
            public uint ship { get; set; }

            [global::ProtoBuf.ProtoMember(4, Name = @"guild")]
            public string guild { get; set; }

            /// <summary>
            /// Zero is the implicit default, so a level of 0 is not written and an absent field
            /// reads back as 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, Name = @"captain_level")]
            public uint captain_level { get; set; }

            [global::ProtoBuf.ProtoMember(6, Name = @"country")]
            public string country { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"Team")]
        public partial class Team : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"players")]
            public global::System.Collections.Generic.List<Player> players { get; set; } = new global::System.Collections.Generic.List<Player>();

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
