/*
 * Carries a session id, two opaque byte arrays and a server address as an unsigned ip and port, in
 * one protobuf-net message under its opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ChangeServer")]
    public partial class ChangeServer : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"session_id")]
        public uint session_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"client_secret")]
        public byte[] client_secret { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"server_secret")]
        public byte[] server_secret { get; set; }

        /// <summary>
        /// The address is packed into one 32-bit value rather than text, so both ends must agree on
        /// its byte order when turning it into an address.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"server_ip")]
        public uint server_ip { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"server_port")]
        public uint server_port { get; set; }

        public enum Opcode
        {
            OPCODE = 225,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
