/*
 * Declares an empty message contract, an Opcode constant and the store for unmatched fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugChangeInfamy")]
    public partial class DebugChangeInfamy : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 412,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit interface member; protobuf-net calls it when reading or writing extension data.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
