namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"ItemType")]
    public partial class ItemType : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Type
        {
            SKILL = 0,
            Module = SKILL,
            CHARACTER = SKILL,
            STATS = 1,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
