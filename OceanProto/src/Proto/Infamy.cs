/*
 * Message with opcode 473 carrying a single uint value.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Infamy")]
    public partial class Infamy : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unsigned, so it cannot hold negatives; it reads 0 when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"value")]
        public uint value { get; set; }

        public enum Opcode
        {
            OPCODE = 473,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
