/*
 * Names the buff kinds NORMAL, Timer and RangeBuff as 0, 1 and 2 in the nested BuffType enum,
 * NORMAL being the default; unknown wire fields go to the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PerksBuffType")]
    public partial class PerksBuffType : global::ProtoBuf.IExtensible
    {
        public enum BuffType
        {
            NORMAL = 0,
            Timer = 1,
            RangeBuff = 2,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
