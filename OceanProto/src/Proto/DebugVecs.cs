/*
 * Message contract carrying a list of Vector3 values on tag 1, plus an Opcode constant and an
 * unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugVecs")]
    public partial class DebugVecs : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Element order is preserved on the wire; the list is created empty so callers can add
        /// without a null check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"values")]
        public global::System.Collections.Generic.List<Vector3> values { get; set; } = new global::System.Collections.Generic.List<Vector3>();

        public enum Opcode
        {
            OPCODE = 441,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
