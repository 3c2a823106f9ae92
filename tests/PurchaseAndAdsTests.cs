using System.Threading;
using Ocean.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// In-app purchases through the payment stand-in (unpaid unless a test says otherwise) and rewarded ads.
public class PurchaseAndAdsTests
{
    // Counts the messages of type T that reach the player's session on the server.
    static int[] Arrivals<T>(GameHarness game)
    {
        var count = new int[1];
        HubScene.Server(game, s => { s.RTC.OnMessage += (msg, frame) => { if (msg is T) Interlocked.Increment(ref count[0]); }; return 0; });
        return count;
    }

    [Fact]
    public void APurchaseEndsUnpaidAndTakesThePaidPathOnlyWhenTheTestSaysSo()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            HubScene.Until(game, () => IAPController.State == IAPController.Status.READY, "payment ready");
            var reports = Arrivals<Ocean.Proto.InAppPurchase>(game);
            int pearls = OceanResources.Get(ResourceType.Type.RES_PEARL);
            var product = IAPController.GetCatalog().GetProduct(StaticData.IAPs.Data[0].IAPID);

            IAPController.Buy(product);
            Assert.Equal(IAPController.PurchaseStatus.PROCESSING, IAPController.PurchaseState);
            HubScene.Until(game, () => IAPController.PurchaseState == IAPController.PurchaseStatus.FAILED, "purchase failed");
            game.Frames(10);
            Assert.Equal(0, Volatile.Read(ref reports[0]));
            Assert.Equal(pearls, OceanResources.Get(ResourceType.Type.RES_PEARL));

            // paid only because the test marks it: the purchase is reported to the server, which acknowledges it
            Rcs.ServicePayment.TestMarkNextPurchasePaid();
            IAPController.Buy(product);
            HubScene.Until(game, () => IAPController.PurchaseState == IAPController.PurchaseStatus.RT_COMPLETE, "purchase reported");
            Assert.Equal(1, Volatile.Read(ref reports[0]));
        }
    }

    [Fact]
    public void ARewardedAdShownToTheEndSendsAdWatched()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            var watched = Arrivals<Ocean.Proto.AdWatched>(game);
            // the results screen's ad button, as the arena scene holds it
            var results = new GameObject("Results");
            results.SetActive(false);
            var ui = results.AddComponent<ArenaResultsUI>();
            ui.m_adButton = new GameObject("AdButton").AddComponent<Button>();
            ui.m_rewards = new GameObject("Rewards").AddComponent<CanvasGroup>();
            ui.m_rewardsWithAdsCG = new GameObject("RewardsWithAds").AddComponent<CanvasGroup>();

            ui.WatchAd();
            Assert.True(Fabric.FabricManager.Instance.GetComponentByName("Audio_Music").Mute);
            HubScene.Until(game, () => Volatile.Read(ref watched[0]) == 1, "AdWatched at the server");
            Assert.False(ui.m_adButton.gameObject.activeSelf);
            Assert.Equal(1f, ui.m_rewardsWithAdsCG.alpha);
            Assert.False(Fabric.FabricManager.Instance.GetComponentByName("Audio_Music").Mute);
        }
    }
}
