/*
 * Declares a protobuf-net message with a long client_time as field 1 and an optional long
 * server_time as field 2 whose presence is tracked separately. It is tagged Opcode 5.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"TimeSync")]
    public partial class TimeSync : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"client_time")]
        public long client_time { get; set; }

        /// <summary>
        /// An unset server_time reads as 0, so use server_timeSpecified to tell an absent value
        /// from a real 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"server_time")]
        public long server_time { get { return __pbn__server_time ?? 0; } set { __pbn__server_time = value; } }
        /// <summary>
        /// Setting true on an unset field stores 0 and keeps any existing value; setting false
        /// clears it back to null.
        /// </summary>
        public bool server_timeSpecified { get { return __pbn__server_time != null; } set { if (!value) __pbn__server_time = null; else if (__pbn__server_time == null) __pbn__server_time = 0; } }
        private long? __pbn__server_time;

        public enum Opcode
        {
            OPCODE = 5,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
