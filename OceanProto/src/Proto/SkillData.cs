/*
 * Declares a protobuf-net message for skill values: player_id, index and item_type_id as uints, a
 * float max_range, a projectile_count, a float value, and a repeated effects list in field 7. It
 * is tagged Opcode 663.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SkillData")]
    public partial class SkillData : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"player_id")]
        public uint player_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"index")]
        public uint index { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"item_type_id")]
        public uint item_type_id { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"max_range")]
        public float max_range { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"projectile_count")]
        public uint projectile_count { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"value")]
        public float value { get; set; }

        /// <summary>
        /// effects starts empty rather than null, and each entry is a SkillEffect that carries its
        /// own effect_id and value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"effects")]
        public global::System.Collections.Generic.List<SkillEffect> effects { get; set; } = new global::System.Collections.Generic.List<SkillEffect>();

        public enum Opcode
        {
            OPCODE = 663,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
