/*
 * Declares a protobuf-net message with one bool, is_available, as field 1, tagged Opcode 674; a
 * fresh instance starts with it false.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"UserNameAvailability")]
    public partial class UserNameAvailability : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"is_available")]
        public bool is_available { get; set; }

        public enum Opcode
        {
            OPCODE = 674,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
