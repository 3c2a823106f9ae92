/*
 * Message with opcode 454 that carries one uint item_id and a repeated list of uint ids in feed.
 * Unrecognized fields are kept as protobuf-net extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"FuseItems")]
    public partial class FuseItems : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"item_id")]
        public uint item_id { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check. Decoding appends every
        /// repeated entry in wire order, duplicates included.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"feed")]
        public global::System.Collections.Generic.List<uint> feed { get; set; } = new global::System.Collections.Generic.List<uint>();

        public enum Opcode
        {
            OPCODE = 454,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
