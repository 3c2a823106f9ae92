/*
 * Lists the conditions an effect can be tied to in the nested Condition enum, numbered 0 to 5
 * without gaps; unknown wire fields are kept in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"EffectsCondition")]
    public partial class EffectsCondition : global::ProtoBuf.IExtensible
    {
        public enum Condition
        {
            /// <summary>
            /// None is 0, so an unset Condition field reads as None.
            /// </summary>
            None = 0,
            WhenMaterialHit = 1,
            AfterFor = 2,
            WhileDistanceTraveledBelow = 3,
            AfterDistanceTraveled = 4,
            WhenSelfHasBuff = 5,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
