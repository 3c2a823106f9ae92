/*
 * Same shape as the other name-only messages here: one string field on tag 1, an Opcode constant,
 * and an unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugAdShow")]
    public partial class DebugAdShow : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"name")]
        public string name { get; set; } = "";

        public enum Opcode
        {
            OPCODE = 405,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit, so reachable only through an IExtensible reference.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
