/*
 * Declares no fields and an empty Dummy enum; every field on the wire for this contract lands in
 * the extension store and is written back from there.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"Team")]
    public partial class Team : global::ProtoBuf.IExtensible
    {
        public enum Dummy
        {
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
