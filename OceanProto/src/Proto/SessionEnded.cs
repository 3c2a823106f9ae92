/*
 * Message with opcode 649 stating why a session ended, using the nested Reason enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SessionEnded")]
    public partial class SessionEnded : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// SHUTDOWN has the value 0, so an instance whose reason was never set, or a message
        /// without field 1, reads as SHUTDOWN.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"reason")]
        public Reason reason { get; set; }

        public enum Reason
        {
            SHUTDOWN = 0,
            KICKED = 1,
        }

        public enum Opcode
        {
            OPCODE = 649,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
