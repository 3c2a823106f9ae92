/*
 * Message contract carrying one uint, item_id, with an Opcode constant and unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugCheatShip")]
    public partial class DebugCheatShip : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Encoded as a varint on tag 1: 100 fits one byte, 300 needs two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"item_id")]
        public uint item_id { get; set; }

        public enum Opcode
        {
            OPCODE = 416,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
