using System.Linq;
using Ocean.Data;
using Xunit;

public class AchievementTests
{
    [Fact]
    public void CollectingUnlocksATierAndClaimingGrantsItsReward()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            var tier1 = StaticData.Achievements.Data.Single(r => r.IDText == "COLLECTOR" && r.Tier == 1);
            Assert.Equal(0u, AchievementsController.GetAchievementStatus(tier1.ID).Tier);

            // five kinds of item in the bag: the inventory controller asks the server to check the collection
            HubScene.Give(game, "CANNON_LIGHT", "MORTAR", "TORPEDO", "SHIELD", "RIGGING");
            HubScene.Until(game, () => AchievementsController.GetAchievementStatus(tier1.ID).Tier == 1, "unlocked");
            Assert.Equal(5ul, AchievementsController.GetAchievementStatus(tier1.ID).Progress);
            Assert.True(AchievementsController.HasUnclaimedAchievements());

            int gold = OceanResources.Get(ResourceType.Type.RES_GOLD);
            int reward = StaticData.Bundles.Data.Single(b => b.BundleID == tier1.Reward).SC_ITEM.Value;
            AchievementsController.ClaimAchievement(tier1.ID);
            Assert.False(AchievementsController.HasUnclaimedAchievements());
            HubScene.Until(game, () => OceanResources.Get(ResourceType.Type.RES_GOLD) == gold + reward, "reward");

            // the list's entry shows the next tier's reward: five inventory slots
            var entry = SocialTests.Make<AchievementEntry>();
            entry.m_progress.m_current = entry.m_progress.m_potential = null;
            entry.Prepare(tier1.ID, 0);
            Assert.True(entry.m_rewardIcon.gameObject.activeSelf);
            Assert.Equal("5", entry.m_rewardCount.text);

            // a second claim of the same tier is refused, and the server's data puts the client back
            AchievementsController.ClaimAchievement(tier1.ID);
            HubScene.Until(game, () => AchievementsController.GetAchievementStatus(tier1.ID).Claimed == 1, "claim undone");
            game.Frames(10);
            Assert.Equal(gold + reward, OceanResources.Get(ResourceType.Type.RES_GOLD));
        }
    }
}
