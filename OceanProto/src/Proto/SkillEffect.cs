/*
 * Declares a protobuf-net pair of an effect_id and a float value, stored in SkillData's effects
 * list. Unlike most messages here, it has no Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SkillEffect")]
    public partial class SkillEffect : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"effect_id")]
        public uint effect_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"value")]
        public float value { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
