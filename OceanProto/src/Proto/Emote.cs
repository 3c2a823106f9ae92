/*
 * Message contract with no data fields, an Opcode constant, an Action enum that declares no
 * members, and an unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Emote")]
    public partial class Emote : global::ProtoBuf.IExtensible
    {
        public enum Action
        {
        }

        public enum Opcode
        {
            OPCODE = 447,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
