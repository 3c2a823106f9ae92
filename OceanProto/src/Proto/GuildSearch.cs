/*
 * Message with opcode 464 carrying one search string, partial_name.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GuildSearch")]
    public partial class GuildSearch : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as "", so it reads non-null on a fresh instance.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"partial_name")]
        public string partial_name { get; set; } = "";

        public enum Opcode
        {
            OPCODE = 464,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
