/*
 * Carries a new object's id, type number, initial position and initial frame id under protobuf-net
 * tags 1 to 4, plus the Opcode number paired with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"NewObject")]
    public partial class NewObject : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"object_id")]
        public uint object_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"object_type")]
        public uint object_type { get; set; }

        /// <summary>
        /// Has no initializer, so it holds its type's default until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"initial_position")]
        public Vector3 initial_position { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"initial_frame_id")]
        public uint initial_frame_id { get; set; }

        public enum Opcode
        {
            OPCODE = 617,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
