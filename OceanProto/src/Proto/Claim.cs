/*
 * Names an item to claim by item_id, along with a fixed-size group id and a messagesequence
 * number, as one protobuf-net message.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Claim")]
    public partial class Claim : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Uses the same FixedSize encoding as Chat.Group, so the same 64-bit value encodes
        /// identically in both.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"Group", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public ulong Group { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"messagesequence")]
        public uint messagesequence { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"item_id")]
        public uint item_id { get; set; }

        public enum Opcode
        {
            OPCODE = 111,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
