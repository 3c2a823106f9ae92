/*
 * Carries one map id under protobuf-net tag 1 and the Opcode number paired with this type; the id
 * is a plain uint, so 0 reads the same as unset.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MapTravel")]
    public partial class MapTravel : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"map_id")]
        public uint map_id { get; set; }

        public enum Opcode
        {
            OPCODE = 611,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
