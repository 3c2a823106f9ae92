/*
 * Carries one candidate user name as a UTF-8 string under its opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CheckUserNameAvailability")]
    public partial class CheckUserNameAvailability : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A null name is left out of the output entirely, while an empty string is written as a
        /// zero-length field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"user_name")]
        public string user_name { get; set; }

        public enum Opcode
        {
            OPCODE = 228,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
