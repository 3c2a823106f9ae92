/*
 * Message with opcode 459 reporting one Code value for a group operation.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GroupError")]
    public partial class GroupError : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"error")]
        public Code error { get; set; }

        public enum Code
        {
            /// <summary>
            /// Because this member is 0, it is also what error reads as when the field was never
            /// set or sent.
            /// </summary>
            NOT_AUTHORIZED = 0,
            SYSTEM_ERROR = 1,
            ACTION_ALREADY_TOOK_PLACE = 2,
        }

        public enum Opcode
        {
            OPCODE = 459,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
