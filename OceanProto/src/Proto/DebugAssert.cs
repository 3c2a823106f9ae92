/*
 * Declares a data-less message contract with an Opcode constant and an extension store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugAssert")]
    public partial class DebugAssert : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 408,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passed by ref so the library can assign the field when it first creates the store.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
