/*
 * Message contract carrying a crew_member_id and a list of talent_indexes on tags 1 and 2, plus an
 * Opcode constant and unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugSetTalents")]
    public partial class DebugSetTalents : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"crew_member_id")]
        public uint crew_member_id { get; set; }

        /// <summary>
        /// Starts empty; an empty list and an absent field decode identically, and duplicates are
        /// kept in order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"talent_indexes")]
        public global::System.Collections.Generic.List<uint> talent_indexes { get; set; } = new global::System.Collections.Generic.List<uint>();

        public enum Opcode
        {
            OPCODE = 436,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
