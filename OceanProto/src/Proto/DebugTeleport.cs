/*
 * Declares no data members; besides a one-constant Opcode enum it only implements IExtensible
 * through a private store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugTeleport")]
    public partial class DebugTeleport : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 438,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
