/*
 * Names achievement groupings in the nested Group enum, with NONE at 0 and so the default; wire
 * fields this contract doesn't declare are kept in the extension store and written back.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"Achievement")]
    public partial class Achievement : global::ProtoBuf.IExtensible
    {
        public enum Group
        {
            NONE = 0,
            BATTLE = 1,
            CAREER = 2,
            COLLECTION = 3,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
