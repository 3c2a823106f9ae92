/*
 * Has only the Scope enum, whose single name Item is 0 and thus also the default value; undeclared
 * wire fields are held in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PerksScope")]
    public partial class PerksScope : global::ProtoBuf.IExtensible
    {
        public enum Scope
        {
            Item = 0,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
