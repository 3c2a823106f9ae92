/*
 * Names the four resource kinds, numbered 0 to 3, in the nested Type enum, each under several
 * alias spellings; unknown wire fields are kept in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"ResourceType")]
    public partial class ResourceType : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Type
        {
            /// <summary>
            /// Eight names share 0 and seven share 2, so a switch may use only one name per value,
            /// a comparison with any alias matches, and ToString may return any of them.
            /// </summary>
            RES_GOLD = 0,
            SILVER_COINS = RES_GOLD,
            Coins = RES_GOLD,
            COINS = RES_GOLD,
            Money = RES_GOLD,
            OREN = RES_GOLD,
            SoftCurrency = RES_GOLD,
            ScrewCap = RES_GOLD,
            RES_SUGAR = 1,
            CREW_TOKENS = RES_SUGAR,
            CrewPoints = RES_SUGAR,
            SquareCoin = RES_SUGAR,
            RES_PEARL = 2,
            HARD_CURRENCY = RES_PEARL,
            HARDCURRENCY = RES_PEARL,
            HardCurrency = RES_PEARL,
            PEARLS = RES_PEARL,
            Pearl = RES_PEARL,
            HEALTH_CRYSTALS = RES_PEARL,
            RES_VICTORY_TOKEN = 3,
            VICTORY_TOKENS = RES_VICTORY_TOKEN,
            VictoryToken = RES_VICTORY_TOKEN,
            VictoryPoints = RES_VICTORY_TOKEN,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
