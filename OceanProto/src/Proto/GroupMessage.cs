/*
 * Group event message with opcode 461. It has a header made of the fixed64 group and sender ids,
 * an optional sender name, a sequence number and a historical flag. After the header come optional
 * sub-messages, one nested protobuf-net contract per event kind, and a reader tells events apart
 * by which of them is non-null. Nothing in this class stops more than one sub-message from being
 * set at once.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GroupMessage")]
    public partial class GroupMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Group ids here and in the nested types use FixedSize (fixed64, eight bytes). User ids
        /// such as joiner, invitee, kicked and user are plain uint varints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong Group { get; set; }

        /// <summary>
        /// sender is a 64-bit fixed64 id, while the nested params identify users with 32-bit uint
        /// ids.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"sender", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong sender { get; set; }

        /// <summary>
        /// Reads never return null: a missing name comes back as "". Use sender_nameSpecified to
        /// tell an empty name from one that was never sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"sender_name")]
        public string sender_name { get { return __pbn__sender_name ?? ""; } set { __pbn__sender_name = value; } }
        /// <summary>
        /// protobuf-net checks this presence flag before writing field 3. Setting it false drops
        /// the name, and setting it true on a missing name stores "", so an empty name is sent.
        /// Example: after sender_name = "x" it is true; after Specified = false, sender_name reads
        /// "" and Specified reads false.
        /// </summary>
        public bool sender_nameSpecified { get { return __pbn__sender_name != null; } set { if (!value) __pbn__sender_name = null; else if (__pbn__sender_name == null) __pbn__sender_name = ""; } }
        /// <summary>
        /// Null means the field is absent; both properties above read and write only this field.
        /// </summary>
        private string __pbn__sender_name;

        /// <summary>
        /// No presence flag here, so a sent 0 and a missing sequence read alike.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"sequence")]
        public uint sequence { get; set; }

        /// <summary>
        /// Defaults to false, and an unset flag reads the same as an explicit false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"historical")]
        public bool historical { get; set; }

        /// <summary>
        /// Sub-message fields 6 to 14 stay null unless set or decoded, so check for null before
        /// touching their members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"chat")]
        public ChatParams chat { get; set; }

        /// <summary>
        /// InviteParams carries its own Group id, separate from the outer Group field; nothing here
        /// requires the two to match.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"invite")]
        public InviteParams invite { get; set; }

        /// <summary>
        /// JoinParams repeats the group id and adds the joiner's uint id, a MemberInfo and an
        /// is_request flag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"join")]
        public JoinParams join { get; set; }

        /// <summary>
        /// KickParams holds the group id, the kicked user's uint id and a name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"kick")]
        public KickParams kick { get; set; }

        /// <summary>
        /// LeaveParams has no user id field, only the group id and leaver_name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"leave")]
        public LeaveParams leave { get; set; }

        /// <summary>
        /// Same Ocean.Data.Group.Properties type that GroupInfo, GroupStatus and GuildCreate carry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"props")]
        public global::Ocean.Data.Group.Properties props { get; set; }

        /// <summary>
        /// MemberFlagsParams pairs a uint user id with an Ocean.Data.Group.MemberFlags value in a
        /// member that is itself also named flags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"flags")]
        public MemberFlagsParams flags { get; set; }

        [global::ProtoBuf.ProtoMember(13, Name = @"deny")]
        public DenyParams deny { get; set; }

        /// <summary>
        /// OfferParams declares no fields, so when present its only content is that it is non-null,
        /// plus any extension data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, Name = @"offer")]
        public OfferParams offer { get; set; }

        [global::ProtoBuf.ProtoContract(Name = @"ChatParams")]
        public partial class ChatParams : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Initialized to "", so a fresh instance reads non-null text.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"text")]
            public string text { get; set; } = "";

            /// <summary>
            /// Every nested contract has its own extension store, so unknown fields inside a
            /// sub-message stay with that sub-message and not with the outer message.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"DenyParams")]
        public partial class DenyParams : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// The group field here is named denied_group instead of Group, but it is still
            /// fixed64.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"denied_group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public ulong denied_group { get; set; }

            /// <summary>
            /// Plain uint varint, read as 0 when absent.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"joiner")]
            public uint joiner { get; set; }

            /// <summary>
            /// Starts as "", so it is non-null unless a caller assigns null.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, Name = @"denied_name")]
            public string denied_name { get; set; } = "";

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"InviteParams")]
        public partial class InviteParams : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public ulong Group { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"invitee")]
            public uint invitee { get; set; }

            [global::ProtoBuf.ProtoMember(3, Name = @"invitee_name")]
            public string invitee_name { get; set; } = "";

            /// <summary>
            /// Null unless set or decoded.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, Name = @"member_info")]
            public MemberInfo member_info { get; set; }

            /// <summary>
            /// Defaults to false, and there is no presence flag, so unset and false look identical.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, Name = @"is_approval")]
            public bool is_approval { get; set; }

            /// <summary>
            /// Null unless set or decoded.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, Name = @"group_properties")]
            public global::Ocean.Data.Group.Properties group_properties { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"JoinParams")]
        public partial class JoinParams : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public ulong Group { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"joiner")]
            public uint joiner { get; set; }

            /// <summary>
            /// Null unless set or decoded.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, Name = @"member_info")]
            public MemberInfo member_info { get; set; }

            /// <summary>
            /// Defaults to false; unset and false read the same.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, Name = @"is_request")]
            public bool is_request { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"KickParams")]
        public partial class KickParams : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public ulong Group { get; set; }

            /// <summary>
            /// uint id of the kicked user; kicked_name starts as "".
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"kicked")]
            public uint kicked { get; set; }

            [global::ProtoBuf.ProtoMember(3, Name = @"kicked_name")]
            public string kicked_name { get; set; } = "";

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"LeaveParams")]
        public partial class LeaveParams : global::ProtoBuf.IExtensible
        {
            [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public ulong Group { get; set; }

            /// <summary>
            /// Starts as "", never null on a fresh instance.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name = @"leaver_name")]
            public string leaver_name { get; set; } = "";

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"MatchParams")]
        public partial class MatchParams : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// MatchParams declares no fields; serializing it writes only whatever extension data
            /// it holds.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"MemberFlagsParams")]
        public partial class MemberFlagsParams : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// uint user id that the flags value belongs to.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"user")]
            public uint user { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"flags")]
            public global::Ocean.Data.Group.MemberFlags flags { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"OfferParams")]
        public partial class OfferParams : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        [global::ProtoBuf.ProtoContract(Name = @"OnlineParams")]
        public partial class OnlineParams : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// OnlineParams, like MatchParams, holds nothing but its extension store.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        public enum Opcode
        {
            /// <summary>
            /// Opcode for the outer message; the nested contracts have no opcode of their own.
            /// </summary>
            OPCODE = 461,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Passing the field by ref lets protobuf-net allocate the store only when createIfMissing
        /// is true. With false it can return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
