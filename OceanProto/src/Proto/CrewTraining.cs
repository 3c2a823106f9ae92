/*
 * Reports a training finish value for one crew member by id under its opcode; unlike CrewMember's
 * finish times, finishes_at is a plain uint, so 0 is omitted and cannot be told from absent.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CrewTraining")]
    public partial class CrewTraining : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"crew_member_id")]
        public uint crew_member_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"finishes_at")]
        public uint finishes_at { get; set; }

        public enum Opcode
        {
            OPCODE = 229,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
