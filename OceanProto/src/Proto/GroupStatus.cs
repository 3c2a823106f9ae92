/*
 * Message with opcode 462 reporting a status change for one fixed64 group id. It carries a
 * StatusCode and optional group properties.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GroupStatus")]
    public partial class GroupStatus : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong Group { get; set; }

        /// <summary>
        /// Reads as JOINED_GROUP, value 0, when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"code")]
        public StatusCode code { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"properties")]
        public global::Ocean.Data.Group.Properties properties { get; set; }

        public enum Opcode
        {
            OPCODE = 462,
        }

        public enum StatusCode
        {
            JOINED_GROUP = 0,
            INVITED_TO_GROUP = 1,
            LEFT_GROUP = 2,
            KICKED_FROM_GROUP = 3,
            Patched = 4,
            /// <summary>
            /// Created, Left and Disbanded reuse the values 0, 2 and 3. After decoding, each is
            /// indistinguishable from its counterpart, and a switch cannot list both names as
            /// separate cases.
            /// </summary>
            Created = JOINED_GROUP,
            Left = LEFT_GROUP,
            Disbanded = KICKED_FROM_GROUP,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
