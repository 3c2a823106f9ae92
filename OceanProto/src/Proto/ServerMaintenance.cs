/*
 * Message with opcode 648 carrying a message id string, two frame ids and an optional estimated
 * downtime.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ServerMaintenance")]
    public partial class ServerMaintenance : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// message_id is a string, not a number, and defaults to empty rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"message_id")]
        public string message_id { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"shutdown_frame_id")]
        public uint shutdown_frame_id { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"lockdown_frame_id")]
        public uint lockdown_frame_id { get; set; }

        /// <summary>
        /// estimated_downtime is optional: it reads as 0 when absent, and only
        /// estimated_downtimeSpecified shows whether a value, including 0, was actually sent.
        /// Clearing the flag drops it from the next write.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"estimated_downtime")]
        public uint estimated_downtime { get { return __pbn__estimated_downtime ?? 0; } set { __pbn__estimated_downtime = value; } }
        public bool estimated_downtimeSpecified { get { return __pbn__estimated_downtime != null; } set { if (!value) __pbn__estimated_downtime = null; else if (__pbn__estimated_downtime == null) __pbn__estimated_downtime = 0; } }
        private uint? __pbn__estimated_downtime;

        public enum Scope
        {
        }

        public enum Opcode
        {
            OPCODE = 648,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
