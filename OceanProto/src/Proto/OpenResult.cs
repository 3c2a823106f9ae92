/*
 * Message with opcode 621 holding two repeated fields: a list of unsigned ids and a list of
 * Resource entries.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"OpenResult")]
    public partial class OpenResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them straight after
        /// construction, and an incoming message with no entries leaves them empty. Nothing in this
        /// class ties the lengths of the two lists together.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"transient_id")]
        public global::System.Collections.Generic.List<uint> transient_id { get; set; } = new global::System.Collections.Generic.List<uint>();

        [global::ProtoBuf.ProtoMember(2, Name = @"resources")]
        public global::System.Collections.Generic.List<Resource> resources { get; set; } = new global::System.Collections.Generic.List<Resource>();

        public enum Opcode
        {
            OPCODE = 621,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
