/*
 * Carries one new slot count under protobuf-net field tag 1, plus the Opcode number paired with
 * this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"InventorySizeChanged")]
    public partial class InventorySizeChanged : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Not nullable, so a reader cannot tell an absent value from a size of 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"new_size")]
        public uint new_size { get; set; }

        public enum Opcode
        {
            OPCODE = 477,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
