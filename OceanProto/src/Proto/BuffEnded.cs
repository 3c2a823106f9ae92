/*
 * Names, by id, a buff that has ended, as a one-field protobuf-net message; an id of 0 is not
 * written and cannot be told from an absent one.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"BuffEnded")]
    public partial class BuffEnded : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        public enum Opcode
        {
            OPCODE = 214,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
