/*
 * Carries only a nested Type enum with no named members, so any value, such as (Type)3, prints as
 * its number; unknown wire fields stay in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"BundleDistribution")]
    public partial class BundleDistribution : global::ProtoBuf.IExtensible
    {
        public enum Type
        {
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
