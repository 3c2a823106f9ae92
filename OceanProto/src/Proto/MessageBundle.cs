/*
 * Holds a repeated list of BundledMessage entries under protobuf-net tag 1, with its own Opcode
 * number.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MessageBundle")]
    public partial class MessageBundle : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts empty; decoded entries are appended in the order they appear in the input.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"messages")]
        public global::System.Collections.Generic.List<BundledMessage> messages { get; set; } = new global::System.Collections.Generic.List<BundledMessage>();

        public enum Opcode
        {
            OPCODE = 4,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
