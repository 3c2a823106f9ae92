/*
 * Describes an inventory as a protobuf-net message: a slot count under field tag 1 and a repeated
 * list of Item messages under tag 2, with a nested Opcode enum holding the single number paired
 * with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Inventory")]
    public partial class Inventory : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"slots")]
        public uint slots { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new instance can be looped over or added to without a null
        /// check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items")]
        public global::System.Collections.Generic.List<Item> items { get; set; } = new global::System.Collections.Generic.List<Item>();

        public enum Opcode
        {
            OPCODE = 476,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
