/*
 * Declares a message contract with no members to encode, only an Opcode constant and an extension
 * store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugClearInventory")]
    public partial class DebugClearInventory : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 417,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Returns whatever store the library holds or creates for this instance.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
