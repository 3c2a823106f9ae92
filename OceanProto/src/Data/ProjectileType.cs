/*
 * Names projectile kinds NORMAL, LINE and Buff as 0, 1 and 2 in the nested Type enum, NORMAL
 * doubling as the default; unknown wire fields stay in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"ProjectileType")]
    public partial class ProjectileType : global::ProtoBuf.IExtensible
    {
        public enum Type
        {
            NORMAL = 0,
            LINE = 1,
            Buff = 2,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
