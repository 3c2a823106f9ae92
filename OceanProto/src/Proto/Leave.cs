/*
 * Carries one client id under protobuf-net tag 1, plus the Opcode number paired with this type;
 * the id is not nullable, so 0 and absent read alike.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Leave")]
    public partial class Leave : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"client_id")]
        public uint client_id { get; set; }

        public enum Opcode
        {
            OPCODE = 605,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
