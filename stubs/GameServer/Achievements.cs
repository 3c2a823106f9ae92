// Stand-in for the game's server: achievements (progress, tiers unlocked, rewards claimed).
using System;
using System.Linq;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        const string COLLECTOR = "COLLECTOR";

        // New progress of an achievement: told to the client with every tier it reaches.
        public void SetAchievementProgress(uint id, ulong progress)
        {
            Ocean.Proto.Achievement state;
            if (!Account.Achievements.TryGetValue(id, out state) || state.progress == progress) return;
            state.progress = progress;
            Reply(new AchievementProgress { achievement_id = id, progress = progress });
            foreach (var row in StaticData.Achievements.Data.Where(r => r.ID == id && r.Tier > state.achieved_tier && r.Requirement <= progress
                && r.Status == AchievementRow.AchievementStatus.ENABLED).OrderBy(r => r.Tier))
            {
                state.achieved_tier = row.Tier;
                Reply(new AchievementUnlocked { id = id, tier = row.Tier });
            }
        }

        // Progress from matches (kills, battles): by the achievement's IDText.
        public void AddAchievementProgress(string idText, ulong amount)
        {
            var row = StaticData.Achievements.Data.FirstOrDefault(r => r.IDText == idText);
            if (row != null) SetAchievementProgress(row.ID, Account.Achievements[row.ID].progress + amount);
        }

        // The collection: distinct types of the items in the bag or fitted (InventoryController.CheckCollectorAchievement).
        void CheckCollector()
        {
            var row = StaticData.Achievements.Data.First(r => r.IDText == COLLECTOR);
            SetAchievementProgress(row.ID, (ulong)Account.Items.Values.Where(i => i.index >= 0).Select(i => i.type).Distinct().Count());
        }

        void Handle(CheckAchievement msg)
        {
            if (StaticData.Achievements.Data.Any(r => r.ID == msg.achievement_id && r.IDText == COLLECTOR)) CheckCollector();
        }

        // The next tier's reward, once reached; the client counts the claim at once, so a refusal sends the data back.
        void Handle(ClaimAchievementReward msg)
        {
            Ocean.Proto.Achievement state;
            var row = StaticData.Achievements.Data.FirstOrDefault(r => r.ID == msg.id && r.Tier == msg.tier);
            if (row == null || !Account.Achievements.TryGetValue(msg.id, out state) || msg.tier != state.rewards_claimed + 1 || msg.tier > state.achieved_tier)
            {
                Reply(Account.AchievementMessage());
                return;
            }
            state.rewards_claimed = msg.tier;
            GrantBundle(row.Reward);
            Reply(Account.ResourcesMessage());
            CheckCollector();
        }
    }
}
