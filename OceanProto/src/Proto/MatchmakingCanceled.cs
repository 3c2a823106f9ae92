/*
 * A protobuf-net message with no declared fields; incoming fields are kept in the extension store,
 * and the nested Opcode enum pairs the type with one number.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"MatchmakingCanceled")]
    public partial class MatchmakingCanceled : global::ProtoBuf.IExtensible
    {
        public enum Opcode
        {
            OPCODE = 612,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
