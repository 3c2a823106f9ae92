/*
 * Declares a protobuf-net message with one field, mode, as field 1, tagged Opcode 662, with
 * extension storage for unknown fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SimulationMode")]
    public partial class SimulationMode : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"mode")]
        public SimMode mode { get; set; }

        /// <summary>
        /// Full is the only member and equals 0, so a fresh instance's mode is Full.
        /// </summary>
        public enum SimMode
        {
            Full = 0,
        }

        public enum Opcode
        {
            OPCODE = 662,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
