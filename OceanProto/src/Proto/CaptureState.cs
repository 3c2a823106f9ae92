/*
 * Lists CaptureScore entries under its opcode; the list may hold any number of entries, including
 * several with the same team_index.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CaptureState")]
    public partial class CaptureState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty until read; entries are appended in wire order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"scores")]
        public global::System.Collections.Generic.List<CaptureScore> scores { get; set; } = new global::System.Collections.Generic.List<CaptureScore>();

        public enum Opcode
        {
            OPCODE = 224,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
