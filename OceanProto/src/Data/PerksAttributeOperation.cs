/*
 * Lists the two ways a perk applies its value, Add at 0 and Multiply at 1, in the nested Operation
 * enum; Add is what an unset field reads as, and unknown wire fields are kept.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PerksAttributeOperation")]
    public partial class PerksAttributeOperation : global::ProtoBuf.IExtensible
    {
        public enum Operation
        {
            Add = 0,
            Multiply = 1,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
