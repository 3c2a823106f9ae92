/*
 * Sends the whole list of CrewMember entries under one opcode, each entry a nested message.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Crew")]
    public partial class Crew : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Never null after construction; an empty list writes no tag-1 entries, and duplicate ids
        /// are kept as separate members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"members")]
        public global::System.Collections.Generic.List<CrewMember> members { get; set; } = new global::System.Collections.Generic.List<CrewMember>();

        public enum Opcode
        {
            OPCODE = 146,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
