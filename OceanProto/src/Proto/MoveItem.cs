/*
 * Carries an item's transient_id and a target context and index under protobuf-net tags 1 to 3,
 * plus the Opcode number paired with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MoveItem")]
    public partial class MoveItem : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"transient_id")]
        public uint transient_id { get; set; }

        /// <summary>
        /// context and index are signed ints without zigzag format, so a negative value takes ten
        /// bytes; both read 0 when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"context")]
        public int context { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"index")]
        public int index { get; set; }

        public enum Opcode
        {
            OPCODE = 614,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
