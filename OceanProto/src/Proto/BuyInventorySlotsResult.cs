/*
 * Returns a slot count as a single unsigned field under its own opcode, distinct from the
 * request's.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"BuyInventorySlotsResult")]
    public partial class BuyInventorySlotsResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A count of 0 is the implicit default, so it is omitted and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"slots")]
        public uint slots { get; set; }

        public enum Opcode
        {
            OPCODE = 216,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
