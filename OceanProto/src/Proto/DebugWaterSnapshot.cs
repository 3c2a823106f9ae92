/*
 * Message contract with one uint, frame, on tag 1, plus an Opcode constant and an unknown-field
 * store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugWaterSnapshot")]
    public partial class DebugWaterSnapshot : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Varint encoded: frame 127 takes one byte, 128 takes two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"frame")]
        public uint frame { get; set; }

        public enum Opcode
        {
            OPCODE = 443,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
