/*
 * Message with opcode 634 that names one object by its unsigned object_id. A default instance
 * carries id 0, which this class does not treat specially.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"RemoveBoat")]
    public partial class RemoveBoat : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"object_id")]
        public uint object_id { get; set; }

        public enum Opcode
        {
            OPCODE = 634,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
