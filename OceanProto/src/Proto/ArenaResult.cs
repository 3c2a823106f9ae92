/*
 * Reports the outcome of an arena match as a protobuf-net message: a Result value, two lists of
 * resource changes, and per-team lists of player statistics. Each Resource pairs an id with a
 * signed diff, so it can express both gains and losses; each Player records infamy before and
 * after plus damage, kills, tokens and a signed health. Nested Player, Resource and Team are
 * separate from ArenaInfo's types of the same names.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ArenaResult")]
    public partial class ArenaResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// RESULT_LOSS is 0, the implicit default, so a loss is never written on the wire and a
        /// missing field reads back as a loss; for example a freshly constructed ArenaResult
        /// reports RESULT_LOSS.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"result")]
        public Result result { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"resources")]
        public global::System.Collections.Generic.List<Resource> resources { get; set; } = new global::System.Collections.Generic.List<Resource>();

        /// <summary>
        /// A separate list under tag 3 with the same Resource shape; its entries are not merged
        /// with resources on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"bonus_resources")]
        public global::System.Collections.Generic.List<Resource> bonus_resources { get; set; } = new global::System.Collections.Generic.List<Resource>();

        [global::ProtoBuf.ProtoMember(4, Name = @"teams")]
        public global::System.Collections.Generic.List<Team> teams { get; set; } = new global::System.Collections.Generic.List<Team>();

        public enum Opcode
        {
            OPCODE = 211,
        }

        [global::ProtoBuf.ProtoContract(Name = @"Player")]
        public partial class Player : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"user_id")]
            public uint user_id { get; set; }

            /// <summary>
            /// Both infamy values are unsigned, so the change has to be computed by the reader; for
            /// example old 120 and new 95 gives -25 only after converting to a signed type, while
            /// subtracting as uint wraps to 4294967271.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"old_infamy")]
            public uint old_infamy { get; set; }

            [global::ProtoBuf.ProtoMember(3, Name = @"new_infamy")]
            public uint new_infamy { get; set; }

            [global::ProtoBuf.ProtoMember(4, Name = @"damage_done")]
            public uint damage_done { get; set; }

            [global::ProtoBuf.ProtoMember(5, Name = @"kills")]
            public uint kills { get; set; }

            [global::ProtoBuf.ProtoMember(6, Name = @"tokens")]
            public uint tokens { get; set; }

            /// <summary>
            /// Signed int without a ZigZag data format, so under protobuf's varint encoding any
            /// negative health takes ten bytes on the wire.
            /// </summary>
            [global::ProtoBuf.ProtoMember(7, Name = @"health")]
            public int health { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"Resource")]
        public partial class Resource : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"id")]
            public uint id { get; set; }

            /// <summary>
            /// Signed like health, with the same encoding: a diff of -5 costs ten bytes for its
            /// value, while +5 costs one.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"diff")]
            public int diff { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        public enum Result
        {
            RESULT_LOSS = 0,
            RESULT_VICTORY = 1,
            RESULT_TIE = 2,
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
