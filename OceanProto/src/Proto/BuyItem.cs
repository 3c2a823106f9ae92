/*
 * Requests one or more purchases in one protobuf-net message: a list of Purchase entries, each
 * naming a shop by index and an item by index.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"BuyItem")]
    public partial class BuyItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each Purchase is a nested message under tag 1; an empty list writes no entries, and
        /// duplicate entries are kept as separate items, not merged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"items")]
        public global::System.Collections.Generic.List<Purchase> items { get; set; } = new global::System.Collections.Generic.List<Purchase>();

        public enum Opcode
        {
            OPCODE = 217,
        }

        [global::ProtoBuf.ProtoContract(Name = @"Purchase")]
        public partial class Purchase : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// An index of 0 is the implicit default and is omitted on the wire, so an absent index
            /// and a zero index read back the same.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"shop_index")]
            public uint shop_index { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"item_index")]
            public uint item_index { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
