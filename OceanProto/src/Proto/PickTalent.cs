/*
 * Message with opcode 624 naming a crew member, a level and a talent index as three unsigned
 * fields numbered 1 to 3.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"PickTalent")]
    public partial class PickTalent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field numbers are the wire tags. Renumbering any of them makes messages written before
        /// the change decode into the wrong properties.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"crew_member_id")]
        public uint crew_member_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"level")]
        public uint level { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"talent_index")]
        public uint talent_index { get; set; }

        public enum Opcode
        {
            OPCODE = 624,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
