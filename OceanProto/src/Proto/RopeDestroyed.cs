/*
 * Message with opcode 640 giving a rope id and the frame it was destroyed on, both unsigned.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"RopeDestroyed")]
    public partial class RopeDestroyed : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"rope_id")]
        public uint rope_id { get; set; }

        /// <summary>
        /// destroy_frame is a plain uint with a default of 0, so an instance built without setting
        /// it reports frame 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"destroy_frame")]
        public uint destroy_frame { get; set; }

        public enum Opcode
        {
            OPCODE = 640,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
