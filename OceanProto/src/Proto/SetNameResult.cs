/*
 * Declares a protobuf-net message with one bool, success, as field 1, an Opcode of 652 plus one,
 * and extension storage for unknown fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SetNameResult")]
    public partial class SetNameResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A fresh instance starts with success false, the bool default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"success")]
        public bool success { get; set; }

        public enum Opcode
        {
            OPCODE = 653,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
