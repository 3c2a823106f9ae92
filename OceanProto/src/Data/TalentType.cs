namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"TalentType")]
    public partial class TalentType : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Type
        {
            PERK = 0,
            TRAIT = 1,
            UNIQUE = 2,
            SIGNATURE = UNIQUE,
            SC = 3,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
