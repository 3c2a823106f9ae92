/*
 * Message with opcode 463 carrying one Ocean.Data.Group.Properties value.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GuildCreate")]
    public partial class GuildCreate : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null until set or decoded, so check it before reading.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"properties")]
        public global::Ocean.Data.Group.Properties properties { get; set; }

        public enum Opcode
        {
            OPCODE = 463,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
