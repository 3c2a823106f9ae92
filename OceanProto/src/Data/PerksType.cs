/*
 * Has only the Type enum with one name, Attribute, at 0, which a default or unset value also reads
 * as; unknown wire fields are kept for writing back.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PerksType")]
    public partial class PerksType : global::ProtoBuf.IExtensible
    {
        public enum Type
        {
            Attribute = 0,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
