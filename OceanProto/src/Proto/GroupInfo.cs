/*
 * Message with opcode 460 describing one group. It carries the group's fixed64 id, its
 * Ocean.Data.Group.Properties, three MemberInfo lists and a message sequence number.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GroupInfo")]
    public partial class GroupInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// FixedSize encodes the id as fixed64: always eight bytes, whatever its value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong Group { get; set; }

        /// <summary>
        /// Null until set or decoded, so check it before reading.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"properties")]
        public global::Ocean.Data.Group.Properties properties { get; set; }

        /// <summary>
        /// members, invites and join_requests all hold MemberInfo entries and each starts empty,
        /// never null. Decoding appends entries in wire order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"members")]
        public global::System.Collections.Generic.List<MemberInfo> members { get; set; } = new global::System.Collections.Generic.List<MemberInfo>();

        [global::ProtoBuf.ProtoMember(4, Name = @"invites")]
        public global::System.Collections.Generic.List<MemberInfo> invites { get; set; } = new global::System.Collections.Generic.List<MemberInfo>();

        [global::ProtoBuf.ProtoMember(5, Name = @"join_requests")]
        public global::System.Collections.Generic.List<MemberInfo> join_requests { get; set; } = new global::System.Collections.Generic.List<MemberInfo>();

        /// <summary>
        /// Plain uint, so an absent value and a real 0 read the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"latest_message_sequence")]
        public uint latest_message_sequence { get; set; }

        public enum Opcode
        {
            OPCODE = 460,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
