using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The hub as the hub jobs' tests need it: the game booted into the hub map, and the hub scene's controllers (the instance,
// which adds the achievements and sends MapReady, and the crew) created as the scene holds them; and the arena scene's.
public static class HubScene
{
    public static void Enter(GameHarness game)
    {
        game.Boot();
        PlayerName.Name = null;
        new GameObject("Crew").AddComponent<CrewController>();
        new GameObject("Instance").AddComponent<InstanceController>();
        // Self comes again with the hub's state once MapReady has reached the server.
        Assert.True(game.RunUntil(() => PlayerName.Name != null && InventoryController.Instance.Items.Count > 0 && ShopController.Shop != null));
        game.Frames(5);
    }

    // The arena scene's objects that the match messages reach: water, buffs, indicators, the HUD's buff lists and controls,
    // the arena and instance controllers (which sends MapReady).
    public static InstanceController EnterArena()
    {
        var water = new GameObject("Water");
        water.SetActive(false);
        water.AddComponent<MeshFilter>();
        water.AddComponent<SubdivisionWater>().m_parent = new GameObject("Camera").transform;
        water.SetActive(true);
        new GameObject("Indicators").AddComponent<PlayerIndicators>();
        new GameObject("Buffs").AddComponent<BuffSystem>();
        var hudObject = new GameObject("HUD");
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<CombatHUD>();
        hud.enabled = false;
        hud.m_buffs = new GameObject("BuffList").transform;
        hud.m_debuffs = new GameObject("DebuffList").transform;
        hud.m_controls = new GameObject("Controls");
        hud.m_observer = new GameObject("Observer");
        hud.m_exitButton = new GameObject("Exit");
        hudObject.SetActive(true);
        new GameObject("Arena").AddComponent<ArenaController>();
        return new GameObject("Instance").AddComponent<InstanceController>();
    }

    // The player's state on the server, read or changed on its realtime thread.
    public static T Server<T>(GameHarness game, Func<GameServer.Session, T> job)
    {
        T result = default(T);
        bool done = false;
        game.Server.Post(() => { result = job(game.Server.Sessions.Single()); done = true; });
        Assert.True(game.RunUntil(() => done, 5));
        return result;
    }

    // Test set-up on the server's side, told to the client as the server tells it.
    public static void Give(GameHarness game, params string[] items)
    {
        var given = Server(game, s =>
        {
            var added = items.Select(t => s.Account.AddToBag(GameServer.Account.RowByText(t).ID)).ToList();
            s.SendItems(new Ocean.Proto.AddInventory(), added);
            return added.Select(i => i.transient_id).ToList();
        });
        Until(game, () => given.All(InventoryController.Instance.Items.ContainsKey), "items given");
    }

    public static void SetResource(GameHarness game, Ocean.Data.ResourceType.Type type, int value)
    {
        Server(game, s => { s.Account.Resources[type] = value; s.Reply(s.Account.ResourcesMessage()); return 0; });
        Until(game, () => OceanResources.Get(type) == value, "resource set");
    }

    // Buys a shop offer as ShopController.BuyItem does once the checks and dialogs have passed.
    public static void Buy(GameHarness game, uint type)
    {
        var shop = ShopController.Shop;
        int index = shop.items.FindIndex(o => o.type == type);
        var price = shop.items[index].price[0];
        OceanResources.Spend(() =>
        {
            var buy = new Ocean.Proto.BuyItem();
            buy.items.Add(new Ocean.Proto.BuyItem.Purchase { shop_index = shop.id, item_index = (uint)index });
            RealtimeConnection.Send(buy);
        }, null, new Price(price.type, price.amount));
        Until(game, () => InventoryController.Instance.ContainsItem(type), "bought " + type);
    }

    public static InventoryItemBase Item(string idText)
    {
        return InventoryController.Instance.Items.Values.First(i => i.BaseData.IDText == idText);
    }

    // Waits until the condition holds, failing the test otherwise.
    public static void Until(GameHarness game, Func<bool> condition, string what)
    {
        Assert.True(game.RunUntil(condition, 10), what);
    }
}
