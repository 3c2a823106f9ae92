/*
 * Message with opcode 458 carrying one uint user id. Unrecognized fields stay in extension data.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"GetPlayerProfile")]
    public partial class GetPlayerProfile : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// When the field is absent this reads as 0, and nothing marks it as missing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"user_id")]
        public uint user_id { get; set; }

        public enum Opcode
        {
            OPCODE = 458,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
