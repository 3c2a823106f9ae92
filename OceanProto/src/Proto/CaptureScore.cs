/*
 * Holds one team's score as a nested entry for CaptureState; it has no Opcode enum, so it is not
 * tied to a message number of its own.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CaptureScore")]
    public partial class CaptureScore : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"team_index")]
        public uint team_index { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"score")]
        public uint score { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
