/*
 * Declares no data fields, although unknown fields read in are kept and re-encoded; an Opcode enum
 * with one constant is nested.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugSetName")]
    public partial class DebugSetName : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 434,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
