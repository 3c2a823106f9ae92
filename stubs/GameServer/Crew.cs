// Stand-in for the game's server: the crew (training, talents, respec, hurrying) and its timers in frames.
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        CrewLevelRow LevelRow(CrewMember member, uint level)
        {
            var idText = StaticData.Crew.Data.Single(r => r.ID == member.id).IDText;
            return StaticData.CrewLevels.Data.SingleOrDefault(r => r.IDText == idText && r.Level == level);
        }

        bool CrewBusy { get { return Account.Crew.Values.Any(c => c.training_finishes_atSpecified || c.respec_finishes_atSpecified); } }

        CrewMember Member(uint id)
        {
            CrewMember member;
            Account.Crew.TryGetValue(id, out member);
            return member;
        }

        // Hiring (level 0) or training to the next level: its price, captain level and time; one member at a time.
        void Handle(TrainCrew msg)
        {
            var member = Member(msg.crew_member_id);
            var next = member == null ? null : LevelRow(member, member.level + 1);
            if (next != null && !CrewBusy && Account.CaptainLevel >= next.CaptainRequirement && Account.TryPay(new Price(next.Currency, next.Price)))
            {
                member.training_finishes_at = Frame + (uint)(next.TrainingTime * FRAMES_PER_SECOND);
                Reply(new CrewTraining { crew_member_id = member.id, finishes_at = member.training_finishes_at });
            }
            Reply(Account.ResourcesMessage());
        }

        // The client completes a timer itself when its frame comes (CrewController.Update); the server does the same.
        void UpdateCrew()
        {
            foreach (var member in Account.Crew.Values)
            {
                if (member.training_finishes_atSpecified && Frame >= member.training_finishes_at) CompleteTraining(member);
                if (member.respec_finishes_atSpecified && Frame >= member.respec_finishes_at) CompleteRespec(member);
            }
        }

        void CompleteTraining(CrewMember member)
        {
            member.training_finishes_atSpecified = false;
            ++member.level;
            member.talents.Add(0);
            member.respec_talents.Add(0);
            CheckCaptainLevel();
        }

        void CompleteRespec(CrewMember member)
        {
            member.respec_finishes_atSpecified = false;
            member.talents.Clear();
            member.talents.AddRange(member.respec_talents);
        }

        int SecondsLeft(uint frame) { return (int)Math.Ceiling(Math.Max(0, (long)frame - Frame) / (double)FRAMES_PER_SECOND); }

        // Finishing now costs the time left in pearls (OceanResources.TimeToHC); the client has finished it already, so a
        // refusal sends the crew back as it stands.
        void Handle(HurryCrewTraining msg)
        {
            var member = Member(msg.crew_member_id);
            if (member == null || !member.training_finishes_atSpecified) return;
            int price = OceanResources.TimeToHC(SecondsLeft(member.training_finishes_at));
            if (Account.TryPay(new Price(ResourceType.Type.RES_PEARL, price)))
            {
                CompleteTraining(member);
            }
            else Reply(Account.CrewMessage());
            Reply(Account.ResourcesMessage());
        }

        void Handle(HurryRespec msg)
        {
            var member = Member(msg.crew_member_id);
            if (member == null || !member.respec_finishes_atSpecified) return;
            int price = OceanResources.TimeToHC(SecondsLeft(member.respec_finishes_at));
            if (Account.TryPay(new Price(ResourceType.Type.RES_PEARL, price)))
            {
                CompleteRespec(member);
            }
            else Reply(Account.CrewMessage());
            Reply(Account.ResourcesMessage());
        }

        bool ValidPicks(CrewMember member, IList<uint> picks)
        {
            if (picks.Count != member.level) return false;
            for (int i = 0; i < picks.Count; ++i)
                if (picks[i] > LevelRow(member, (uint)i + 1).Talents.Length) return false;
            return true;
        }

        // Unlearning the changed picks takes the unlearning time of their count (CrewController.GetRespecTime).
        void Handle(RespecTalents msg)
        {
            var member = Member(msg.crew_member_id);
            int changed = member == null || msg.talent_indexes.Count != member.level ? 0
                : member.talents.Where((t, i) => t > 0 && t != msg.talent_indexes[i]).Count();
            var cost = StaticData.UnlearningCosts.Data.SingleOrDefault(r => r.Points == changed);
            if (changed == 0 || cost == null || CrewBusy || !ValidPicks(member, msg.talent_indexes))
            {
                Reply(Account.CrewMessage());
                return;
            }
            member.respec_talents.Clear();
            member.respec_talents.AddRange(msg.talent_indexes);
            member.respec_finishes_at = Frame + (uint)(cost.Time * 60 * FRAMES_PER_SECOND);
            Reply(new TalentsRespeccing { crew_member_id = member.id, finishes_at = member.respec_finishes_at });
        }

        // A level's talent is picked once (talent indexes count from 1; 0 is unpicked).
        void Handle(PickTalent msg)
        {
            var member = Member(msg.crew_member_id);
            if (member != null && msg.level >= 1 && msg.level <= member.level && member.talents[(int)msg.level - 1] == 0
                && msg.talent_index >= 1 && msg.talent_index <= LevelRow(member, msg.level).Talents.Length)
            {
                member.talents[(int)msg.level - 1] = msg.talent_index;
                member.respec_talents[(int)msg.level - 1] = msg.talent_index;
            }
            else Reply(Account.CrewMessage());
        }
    }
}
