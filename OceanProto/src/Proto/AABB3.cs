/*
 * Describes an axis-aligned box as a centre and an extent, each a wire Vector3.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"AABB3")]
    public partial class AABB3 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Neither vector has an initial value, so both are null when absent from the wire; ToUnity
        /// reads their fields and throws on null, so check before converting.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"centre")]
        public Vector3 centre { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"extent")]
        public Vector3 extent { get; set; }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
