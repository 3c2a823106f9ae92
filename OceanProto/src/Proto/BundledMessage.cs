/*
 * Carries an opaque byte payload beside a numeric opcode; it has no Opcode enum of its own and
 * does not decode Data itself.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"BundledMessage")]
    public partial class BundledMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No enum narrows opcode, so any 32-bit value round-trips.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"opcode")]
        public uint opcode { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"Data")]
        public byte[] Data { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
