/*
 * Has just the Reason enum, whose one name, Proc, is 0 and so is also its default; other wire
 * fields are preserved in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"EffectsReason")]
    public partial class EffectsReason : global::ProtoBuf.IExtensible
    {
        public enum Reason
        {
            Proc = 0,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
