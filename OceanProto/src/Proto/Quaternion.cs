/*
 * Message holding the four float components x, y, z and w of a quaternion in fields 1 to 4. It has
 * no opcode of its own.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Quaternion")]
    public partial class Quaternion : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No normalization is applied, so the four values are stored exactly as given, and a
        /// default instance has all components set to 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"x")]
        public float x { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"y")]
        public float y { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"z")]
        public float z { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"w")]
        public float w { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
