/*
 * Hires, trains, hurries and respecs crew through CrewController and checks that the client's view
 * agrees with the account on the harness server. Train pays the next crew level's price around a
 * TrainCrew send and waits until the timer runs. Hurry provides pearls, finishes the timer, checks
 * the client level at once and then waits for the server's copy. The talent test chains two levels
 * before picking and respeccing.
 */
using System.Linq;
using Ocean.Data;
using Ocean.Proto;
using Xunit;

public class CrewTests
{
    // As CrewPanel.UpgradeClicked does: pay the next level, then the server starts the timer.
    static void Train(GameHarness game, uint id)
    {
        var row = StaticData.Crew.Data.Single(r => r.ID == id);
        // The next level is the CrewLevels row with this member's IDText and one level above the
        // current one.
        var next = StaticData.CrewLevels.Data.Single(r => r.IDText == row.IDText && r.Level == CrewController.GetLevel(id) + 1);
        // Spend takes the send as its action and the price from the level row's currency and
        // amount.
        OceanResources.Spend(() => RealtimeConnection.Send(new TrainCrew { crew_member_id = id }), null, new Price(next.Currency, next.Price));
        HubScene.Until(game, () => CrewController.IsTraining(id), "training");
    }

    static void Hurry(GameHarness game, uint id, int level)
    {
        // Sets 500 pearls so the hurry can be paid.
        HubScene.SetResource(game, ResourceType.Type.RES_PEARL, 500);
        CrewController.HurryTraining();
        Assert.Equal(level, CrewController.GetLevel(id));
        // The client shows the new level at once; the server's account reaches it a little later.
        HubScene.Until(game, () => HubScene.Server(game, s => s.Account.Crew[id].level) == level, "trained on the server");
    }

    [Fact]
    public void HiringTrainingAndHurryingRaiseTheCaptain()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            // Set so that no captain level pop-up appears during the test.
            CrewController.DebugDisableCaptainLevelPopUp = true;
            int sugar = OceanResources.Get(ResourceType.Type.RES_SUGAR);
            Train(game, 1);
            Assert.Equal(sugar - StaticData.CrewLevels.Data.First().Price, OceanResources.Get(ResourceType.Type.RES_SUGAR));
            // Read right after training starts; the range 55 to 60 allows for the frames already
            // run.
            Assert.InRange(CrewController.TrainingTimeRemaining(), 55, 60);

            // a second member can't train meanwhile
            RealtimeConnection.Send(new TrainCrew { crew_member_id = 2 });
            game.Frames(20);
            // Only one member trains at a time, so member 2's request leaves it idle.
            Assert.False(CrewController.IsTraining(2));

            Hurry(game, 1, 1);
            // the first level's XP makes the captain level 2, with its reward bundle
            HubScene.Until(game, () => global::Captain.Level == 2, "captain level up");
            Assert.Equal(0u, CrewController.CaptainXP(2));
            Assert.Equal(HubTutorialFlow.State.Shop, HubTutorialFlow.CurrentState);
        }
    }

    [Fact]
    public void TalentsArePickedAndRespecced()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            CrewController.DebugDisableCaptainLevelPopUp = true;
            // Enough sugar for two levels of training.
            HubScene.SetResource(game, ResourceType.Type.RES_SUGAR, 5000);
            Train(game, 1);
            Hurry(game, 1, 1);
            HubScene.Until(game, () => global::Captain.Level == 2, "captain level 2");
            Train(game, 1);
            Hurry(game, 1, 2);

            CrewController.ActivateTalent(1, 1, 1);
            CrewController.ActivateTalent(1, 2, 2);
            // The server lists the picks in order, one per level: talent 1, then talent 2.
            HubScene.Until(game, () => HubScene.Server(game, s => string.Join(",", s.Account.Crew[1].talents)) == "1,2", "picked");

            // respec the first level's pick: one point of unlearning time, then hurried
            CrewController.EnterRespecMode(1);
            CrewController.RespecTalent(1, 1, 2);
            // Changing one pick costs the one-point row's Time, times 60.
            Assert.Equal(StaticData.UnlearningCosts.Data.Single(r => r.Points == 1).Time * 60, CrewController.GetRespecTime(1));
            CrewController.StartRespecting(1);
            HubScene.Until(game, () => CrewController.IsRespecing(1), "respeccing");
            HubScene.SetResource(game, ResourceType.Type.RES_PEARL, 500);
            CrewController.HurryRespec();
            // The hurry applies the new pick on the client at once, and the server then lists 2,2.
            Assert.Equal(2, CrewController.GetActiveTalent(1, 1));
            HubScene.Until(game, () => HubScene.Server(game, s => string.Join(",", s.Account.Crew[1].talents)) == "2,2", "respecced");
        }
    }
}
