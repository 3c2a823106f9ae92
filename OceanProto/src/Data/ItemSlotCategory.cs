/*
 * Defines item slot categories as the bit-flag Ctg enum, one bit per category from Attack (1) to
 * Perk (16), each with alias spellings; unknown wire fields are kept aside.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"ItemSlotCategory")]
    public partial class ItemSlotCategory : global::ProtoBuf.IExtensible
    {
        // Bit flags (slots are matched with &). Other names the code uses for a value are aliases of its first name.
        [global::System.Flags]
        public enum Ctg
        {
            /// <summary>
            /// A slot mask is a sum of bits: Attack | Defense is 5, and 5 &amp; Defense is 4,
            /// non-zero, so it matches, while 5 &amp; Control is 0 and doesn't; ToString of 5 may
            /// use any alias of 1 and 4.
            /// </summary>
            Attack = 1,
            ATTACK = Attack,
            SLOT_ACTIVE = Attack,
            STARTERCLASS = Attack,
            Control = 2,
            CONTROL = Control,
            ControlSystem = Control,
            SLOT_CONTROL = Control,
            Defense = 4,
            DEFENSE = Defense,
            Defence = Defense,
            DefenceSystem = Defense,
            SLOT_DEFENCE = Defense,
            Passive = 8,
            PASSIVE = Passive,
            PassiveModules = Passive,
            SLOT_PASSIVE = Passive,
            Perk = 16,
            perk = Perk,
            MAIN = Attack,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
