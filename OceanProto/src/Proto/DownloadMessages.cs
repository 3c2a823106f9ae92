/*
 * Message contract carrying a fixed-width address and two uint fields, begin and end, plus an
 * Opcode constant and unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DownloadMessages")]
    public partial class DownloadMessages : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// FixedSize makes this a fixed64: always eight bytes, so 5 costs eight bytes where a
        /// varint would take one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"address", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong address { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"begin")]
        public uint begin { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"end")]
        public uint end { get; set; }

        public enum Opcode
        {
            OPCODE = 446,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
