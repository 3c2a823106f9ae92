/*
 * Message with opcode 471 carrying one Provider value.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"InAppPurchase")]
    public partial class InAppPurchase : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"provider")]
        public Provider provider { get; set; }

        public enum Opcode
        {
            OPCODE = 471,
        }

        public enum Provider
        {
            /// <summary>
            /// Being 0, SIMULATOR is what provider reads as when the field is never set or sent.
            /// </summary>
            SIMULATOR = 0,
            APPLE = 1,
            GOOGLE = 2,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
