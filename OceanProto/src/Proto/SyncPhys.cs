/*
 * Declares a protobuf-net message with a uint frame as field 1 and raw bytes in ship_phys_update
 * as field 2, tagged Opcode 668.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SyncPhys")]
    public partial class SyncPhys : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"frame")]
        public uint frame { get; set; }

        /// <summary>
        /// There is no initializer, so ship_phys_update is null on a fresh instance.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"ship_phys_update")]
        public byte[] ship_phys_update { get; set; }

        public enum Opcode
        {
            OPCODE = 668,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
