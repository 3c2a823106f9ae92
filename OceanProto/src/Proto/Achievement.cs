/*
 * Carries one achievement's state: its id, achieved tier, claimed rewards and progress, as plain
 * numeric fields with no presence flags.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Achievement")]
    public partial class Achievement : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// With no Specified properties, reading 0 doesn't show whether a field was sent; progress
        /// is a ulong, so it holds counts past uint's 4294967295.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"achieved_tier")]
        public uint achieved_tier { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"rewards_claimed")]
        public uint rewards_claimed { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"progress")]
        public ulong progress { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
