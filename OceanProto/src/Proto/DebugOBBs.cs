/*
 * Message contract holding a list of OBB3 values on tag 1, plus an Opcode constant and an
 * unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugOBBs")]
    public partial class DebugOBBs : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Initialized empty; decoding into an existing instance adds to the current elements
        /// instead of replacing them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"values")]
        public global::System.Collections.Generic.List<OBB3> values { get; set; } = new global::System.Collections.Generic.List<OBB3>();

        public enum Opcode
        {
            OPCODE = 429,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
