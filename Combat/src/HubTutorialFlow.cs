using System.Linq;
using UnityEngine;

/// <summary>
/// The hub tutorial of a new player: buy the cannon (item 1) in the shop, fit it to the first ship in the
/// shipyard, then hire the cannoneer. The step is read from the inventory and the crew each time; there is
/// no tutorial once the player has gone to battle (as HubController tells: battle achievement progress or
/// the "HasBattles" preference) or when every step is done.
/// </summary>
public static class HubTutorialFlow
{
    // Other names the code uses for a value are aliases of its first name.
    public enum State
    {
        None = 0,
        NONE = None,
        Inactive = None,
        INACTIVE = None,
        Shop,
        Shipyard,
        ShipyardDone,
    }

    public const uint TUTORIAL_ITEM = 1u;
    const uint TUTORIAL_CREW = 1u;
    const uint BATTLE_ACHIEVEMENT = 2u;

    public static State CurrentState
    {
        get
        {
            InventoryController inventory = SingletonBehaviour<InventoryController>.Instance;
            if (inventory == null || PlayerPrefs.HasKey("HasBattles") || AchievementsController.GetAchievementStatus(BATTLE_ACHIEVEMENT).Progress > 0)
                return State.None;
            if (!inventory.ContainsItem(TUTORIAL_ITEM))
                return State.Shop;
            // The first ship and the cannon fitted to it both have context 0.
            if (inventory.Items.Values.Count(i => i.Context == 0) < 2)
                return State.Shipyard;
            if (CrewController.GetLevel(TUTORIAL_CREW) == 0)
                return State.ShipyardDone;
            return State.None;
        }
    }
}
