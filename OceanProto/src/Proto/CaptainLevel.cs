/*
 * Reports a level as one unsigned field; it shares this shape with CaptainLevelUp but uses a
 * different opcode, so the two are told apart only by opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"CaptainLevel")]
    public partial class CaptainLevel : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"level")]
        public uint level { get; set; }

        public enum Opcode
        {
            OPCODE = 222,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
