/*
 * Reports progress toward one achievement as its id and a ulong progress value, with message
 * number 201 in the nested Opcode enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"AchievementProgress")]
    public partial class AchievementProgress : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"achievement_id")]
        public uint achievement_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"progress")]
        public ulong progress { get; set; }

        /// <summary>
        /// OPCODE is an enum member, so it needs a cast, (int)Opcode.OPCODE, to be used as the
        /// number 201.
        /// </summary>
        public enum Opcode
        {
            OPCODE = 201,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
