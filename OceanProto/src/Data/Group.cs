/*
 * Describes a group: the nested Properties contract carries name, tag, description and flags, each
 * paired with a Specified property that tells an unset field from one holding its default, while
 * the outer contract adds enums for join rules, member roles and group kinds. Unset strings read
 * as empty and unset flags as NONE. Each contract keeps undeclared wire fields in its own
 * extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"Group")]
    public partial class Group : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoContract(Name = @"Properties")]
        public partial class Properties : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"name")]
            public string name { get { return __pbn__name ?? ""; } set { __pbn__name = value; } }
            /// <summary>
            /// True only while the backing field is non-null: assigning name a value makes it true,
            /// and assigning null or setting this false clears it. Setting it true on an unset name
            /// changes nothing, so name still reads as an empty string and this stays false.
            /// </summary>
            public bool nameSpecified { get { return __pbn__name != null; } set { if (!value) __pbn__name = null; } }
            private string __pbn__name;

            [global::ProtoBuf.ProtoMember(2, Name = @"tag")]
            public string tag { get { return __pbn__tag ?? ""; } set { __pbn__tag = value; } }
            public bool tagSpecified { get { return __pbn__tag != null; } set { if (!value) __pbn__tag = null; } }
            private string __pbn__tag;

            [global::ProtoBuf.ProtoMember(3, Name = @"description")]
            public string description { get { return __pbn__description ?? ""; } set { __pbn__description = value; } }
            public bool descriptionSpecified { get { return __pbn__description != null; } set { if (!value) __pbn__description = null; } }
            private string __pbn__description;

            [global::ProtoBuf.ProtoMember(4, Name = @"flags")]
            public GroupFlags flags { get { return __pbn__flags ?? GroupFlags.NONE; } set { __pbn__flags = value; } }
            /// <summary>
            /// Unlike the strings, setting this true on an unset field stores NONE, so flags reads
            /// NONE with the field marked present; setting it false drops the value.
            /// </summary>
            public bool flagsSpecified { get { return __pbn__flags != null; } set { if (!value) __pbn__flags = null; else if (__pbn__flags == null) __pbn__flags = GroupFlags.NONE; } }
            private GroupFlags? __pbn__flags;

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        // Other names the code uses for a value are aliases of its first name.
        public enum GroupFlags
        {
            /// <summary>
            /// The later names alias the first name of their value; the enum has no [Flags], so
            /// (GroupFlags)3 has no name and prints as 3.
            /// </summary>
            NONE = 0,
            GROUPFLAGS_OPEN = NONE,
            FLAG_REQUIRES_APPROVAL = 1,
            GROUPFLAGS_BYAPPLICATION = FLAG_REQUIRES_APPROVAL,
            GROUP_JOIN_BY_REQUEST = FLAG_REQUIRES_APPROVAL,
            RequiresApproval = FLAG_REQUIRES_APPROVAL,
            FLAG_CLOSED_GROUP = 2,
            GROUPFLAGS_BYINVITATION = FLAG_CLOSED_GROUP,
            GROUP_JOIN_BY_INVITE = FLAG_CLOSED_GROUP,
            RequiresInvitation = FLAG_CLOSED_GROUP,
        }

        public enum MatchStatus
        {
        }

        // Other names the code uses for a value are aliases of its first name.
        public enum MemberFlags
        {
            /// <summary>
            /// The values 1, 2, 4 and 8 are separate bits, so roles combine with |, e.g.
            /// FLAG_OFFICER | Invite is 6; without [Flags] such a sum has no name and prints as its
            /// number.
            /// </summary>
            FLAG_NORMAL = 0,
            FLAG_LEADER = 1,
            CEO = FLAG_LEADER,
            FLAG_OFFICER = 2,
            Officer = FLAG_OFFICER,
            Invite = 4,
            Request = 8,
        }

        // Other names the code uses for a value are aliases of its first name.
        public enum Type
        {
            /// <summary>
            /// guild and Guild differ from GUILD only by case and are all 2, so whichever spelling
            /// a parse matches gives the same value.
            /// </summary>
            USER = 0,
            CLIQUE = 1,
            Player = CLIQUE,
            GUILD = 2,
            Guild = GUILD,
            guild = GUILD,
            FLEET = 3,
            Fleet = FLEET,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
