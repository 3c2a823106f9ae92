/*
 * Updates a buff, named by id, with a new end_time value in one protobuf-net message tied to its
 * opcode.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"BuffDurationChanged")]
    public partial class BuffDurationChanged : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        /// <summary>
        /// Unsigned 32-bit, so it cannot hold values below 0 or above 4294967295; its unit is not
        /// fixed by this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"end_time")]
        public uint end_time { get; set; }

        public enum Opcode
        {
            OPCODE = 213,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
