/*
 * Declares a protobuf-net message with two uint fields, frame as field 1 and duration as field 2,
 * tagged Opcode 666, with extension storage.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Stun")]
    public partial class Stun : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"frame")]
        public uint frame { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"duration")]
        public uint duration { get; set; }

        public enum Opcode
        {
            OPCODE = 666,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
