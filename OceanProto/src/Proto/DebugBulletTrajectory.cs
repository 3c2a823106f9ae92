/*
 * Message contract carrying a Line3 value, a colour and a duration on tags 1 to 3, plus an Opcode
 * constant and an unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugBulletTrajectory")]
    public partial class DebugBulletTrajectory : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"line")]
        public Line3 line { get; set; }

        /// <summary>
        /// Written as a varint, so 255 needs two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"colour")]
        public uint colour { get; set; }

        /// <summary>
        /// Encoded as a fixed four-byte value regardless of magnitude.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"duration")]
        public float duration { get; set; }

        public enum Opcode
        {
            OPCODE = 409,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
