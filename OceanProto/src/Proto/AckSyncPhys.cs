/*
 * Carries a single uint frame number under message number 203.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"AckSyncPhys")]
    public partial class AckSyncPhys : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A plain uint with no presence flag, so frame 0 and an absent frame read the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"frame")]
        public uint frame { get; set; }

        public enum Opcode
        {
            OPCODE = 203,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
