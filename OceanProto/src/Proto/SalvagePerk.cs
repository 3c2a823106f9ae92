/*
 * Message with opcode 641 naming an item by item_id and one of its perks by perk_index.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SalvagePerk")]
    public partial class SalvagePerk : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"item_id")]
        public uint item_id { get; set; }

        /// <summary>
        /// perk_index is unsigned and is not checked here, so this class does no range validation
        /// against the item's perks.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"perk_index")]
        public uint perk_index { get; set; }

        public enum Opcode
        {
            OPCODE = 641,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
