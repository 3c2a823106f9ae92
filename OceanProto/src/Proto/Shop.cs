/*
 * Declares a protobuf-net message for a shop: an id, a repeated list of ShopItem entries, an
 * expiration_time, and the free_shop_available and seen flags, tagged Opcode 659.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Shop")]
    public partial class Shop : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so callers can add entries without a null check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items")]
        public global::System.Collections.Generic.List<ShopItem> items { get; set; } = new global::System.Collections.Generic.List<ShopItem>();

        [global::ProtoBuf.ProtoMember(3, Name = @"expiration_time")]
        public uint expiration_time { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"free_shop_available")]
        public bool free_shop_available { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"seen")]
        public bool seen { get; set; }

        public enum Opcode
        {
            OPCODE = 659,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
