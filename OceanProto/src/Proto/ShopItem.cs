/*
 * Declares a protobuf-net entry of the kind held in Shop's items list: a type number, a price
 * given as a list of Resource values, and a State. It has no Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ShopItem")]
    public partial class ShopItem : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"type")]
        public uint type { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"price")]
        public global::System.Collections.Generic.List<Resource> price { get; set; } = new global::System.Collections.Generic.List<Resource>();

        [global::ProtoBuf.ProtoMember(3, Name = @"state")]
        public State state { get; set; }

        /// <summary>
        /// ENABLED is 0, so a newly created item starts as ENABLED.
        /// </summary>
        public enum State
        {
            ENABLED = 0,
            DISABLED_BOUGHT = 1,
            DISABLED_AFFORD = 2,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
