/*
 * Pairs a frame id with a boolean flag under its opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CombatState")]
    public partial class CombatState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unsigned, so frame ids run from 0 to 4294967295.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"frame_id")]
        public uint frame_id { get; set; }

        /// <summary>
        /// false is the implicit default and is not written, so an absent flag reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"state")]
        public bool state { get; set; }

        public enum Opcode
        {
            OPCODE = 44,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
