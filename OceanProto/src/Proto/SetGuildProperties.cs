/*
 * Declares a protobuf-net message with one field, properties, as field 1, an Opcode of 651, and
 * extension storage for unrecognized fields.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SetGuildProperties")]
    public partial class SetGuildProperties : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// There is no initializer, so properties is null on a fresh instance until it is set or
        /// read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"properties")]
        public global::Ocean.Data.Group.Properties properties { get; set; }

        public enum Opcode
        {
            OPCODE = 651,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
