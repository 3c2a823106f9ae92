/*
 * Names an achievement by id and one tier of it in a two-field protobuf-net message under its
 * opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ClaimAchievementReward")]
    public partial class ClaimAchievementReward : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        /// <summary>
        /// Tier 0 is the implicit default and is omitted, so a reward at tier 0 is sent as id
        /// alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"tier")]
        public uint tier { get; set; }

        public enum Opcode
        {
            OPCODE = 90,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
