/*
 * Message with opcode 645 describing a client: its id, username, team, infamy and a signed clock
 * offset.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Self")]
    public partial class Self : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"client_id")]
        public uint client_id { get; set; }

        /// <summary>
        /// username defaults to an empty string, so it is not null after construction unless a
        /// caller assigns null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"username")]
        public string username { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"team")]
        public uint team { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"infamy")]
        public uint infamy { get; set; }

        /// <summary>
        /// clock_offset is a signed 64-bit varint, so negative offsets are allowed, but each
        /// negative value takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"clock_offset")]
        public long clock_offset { get; set; }

        public enum Opcode
        {
            OPCODE = 645,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
