/*
 * Builds a fixed lookup table that gives each of 511 types from the Ocean.Data and Ocean.Proto
 * namespaces its own integer, from 0 through 510. The static constructor of the partial Serializer
 * class, which derives from protobuf-net's TypeModel, fills the static knownTypes dictionary with
 * one Add call per type. The number each type receives is simply its position in that list. Nested
 * types, such as the Opcode type declared inside most messages, are separate keys with numbers of
 * their own. The runtime finishes this constructor before any other static or instance member of
 * Serializer can run, so any code in the class that reads knownTypes sees the complete table.
 */
using System;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Ocean.Proto
{
    public sealed partial class Serializer : TypeModel
    {
        /// <summary>
        /// The runtime runs this constructor once, before the first access to a static member of
        /// Serializer or the creation of its first instance. If any Add here throws, the exception
        /// reaches callers wrapped in a TypeInitializationException. Because a static constructor
        /// is not retried, every later use of Serializer in the same process then fails the same
        /// way, so one bad entry in this list disables the whole class.
        /// </summary>
        static Serializer()
        {
            // The capacity of 511 equals the number of Add calls below, since indices 0 through
            // 510 make 511 entries. Sizing the dictionary up front lets it hold every entry
            // without growing its buckets during the fill. A smaller value would still work, but
            // the dictionary would then resize one or more times while this constructor runs.
            knownTypes = new System.Collections.Generic.Dictionary<Type, Int32>(511);

            // Each Add passes the next integer after the previous one, starting here at 0, so a
            // type's number is its position in the list. Dictionary.Add throws ArgumentException
            // when the same Type is added twice. It does not check values, though, so two types
            // given the same integer would both be stored without any error. Keys compare by
            // runtime Type identity, not by simple name.
            knownTypes.Add(typeof(Ocean.Data.Achievement), 0);
            // A nested type is a distinct Type object and needs its own entry.
            // Ocean.Data.Achievement holds 0 and its nested Group holds 1. In this Ocean.Data
            // part, each outer type is followed directly by the types nested in it.
            knownTypes.Add(typeof(Ocean.Data.Achievement.Group), 1);
            knownTypes.Add(typeof(Ocean.Data.BoxContent), 2);
            knownTypes.Add(typeof(Ocean.Data.BoxContent.Type), 3);
            knownTypes.Add(typeof(Ocean.Data.BundleDistribution), 4);
            knownTypes.Add(typeof(Ocean.Data.BundleDistribution.Type), 5);
            knownTypes.Add(typeof(Ocean.Data.Constants), 6);
            knownTypes.Add(typeof(Ocean.Data.Constants.Dummy), 7);
            knownTypes.Add(typeof(Ocean.Data.EffectsCondition), 8);
            knownTypes.Add(typeof(Ocean.Data.EffectsCondition.Condition), 9);
            knownTypes.Add(typeof(Ocean.Data.EffectsProcAction), 10);
            knownTypes.Add(typeof(Ocean.Data.EffectsProcAction.Action), 11);
            knownTypes.Add(typeof(Ocean.Data.EffectsReason), 12);
            knownTypes.Add(typeof(Ocean.Data.EffectsReason.Reason), 13);
            // Ocean.Data.Group has five nested types, listed alphabetically from GroupFlags to
            // Type, so it takes six numbers, 14 through 19. ItemSlotCategory therefore starts at
            // 20, not at the 15 that the one-outer-plus-one-nested pattern above would give.
            knownTypes.Add(typeof(Ocean.Data.Group), 14);
            knownTypes.Add(typeof(Ocean.Data.Group.GroupFlags), 15);
            knownTypes.Add(typeof(Ocean.Data.Group.MatchStatus), 16);
            knownTypes.Add(typeof(Ocean.Data.Group.MemberFlags), 17);
            knownTypes.Add(typeof(Ocean.Data.Group.Properties), 18);
            knownTypes.Add(typeof(Ocean.Data.Group.Type), 19);
            knownTypes.Add(typeof(Ocean.Data.ItemSlotCategory), 20);
            knownTypes.Add(typeof(Ocean.Data.ItemSlotCategory.Ctg), 21);
            knownTypes.Add(typeof(Ocean.Data.ItemType), 22);
            knownTypes.Add(typeof(Ocean.Data.ItemType.Type), 23);
            knownTypes.Add(typeof(Ocean.Data.LootType), 24);
            knownTypes.Add(typeof(Ocean.Data.LootType.Type), 25);
            knownTypes.Add(typeof(Ocean.Data.MapLayers), 26);
            // MapLayers.Dummy is keyed like every other nested type, as are Constants.Dummy at 7
            // and Team.Dummy at 49. Nothing in this constructor treats them differently.
            knownTypes.Add(typeof(Ocean.Data.MapLayers.Dummy), 27);
            knownTypes.Add(typeof(Ocean.Data.MapType), 28);
            knownTypes.Add(typeof(Ocean.Data.MapType.Type), 29);
            knownTypes.Add(typeof(Ocean.Data.PerksAttribute), 30);
            knownTypes.Add(typeof(Ocean.Data.PerksAttribute.Attribute), 31);
            knownTypes.Add(typeof(Ocean.Data.PerksAttributeOperation), 32);
            knownTypes.Add(typeof(Ocean.Data.PerksAttributeOperation.Operation), 33);
            knownTypes.Add(typeof(Ocean.Data.PerksBuffType), 34);
            knownTypes.Add(typeof(Ocean.Data.PerksBuffType.BuffType), 35);
            knownTypes.Add(typeof(Ocean.Data.PerksScope), 36);
            knownTypes.Add(typeof(Ocean.Data.PerksScope.Scope), 37);
            knownTypes.Add(typeof(Ocean.Data.PerksType), 38);
            knownTypes.Add(typeof(Ocean.Data.PerksType.Type), 39);
            knownTypes.Add(typeof(Ocean.Data.ProjectileType), 40);
            knownTypes.Add(typeof(Ocean.Data.ProjectileType.Type), 41);
            knownTypes.Add(typeof(Ocean.Data.ResourceType), 42);
            knownTypes.Add(typeof(Ocean.Data.ResourceType.Type), 43);
            knownTypes.Add(typeof(Ocean.Data.SkillAiming), 44);
            knownTypes.Add(typeof(Ocean.Data.SkillAiming.Type), 45);
            knownTypes.Add(typeof(Ocean.Data.TalentType), 46);
            knownTypes.Add(typeof(Ocean.Data.TalentType.Type), 47);
            // Team at 48 and Team.Dummy at 49 close the Ocean.Data part. Types are ordered by full
            // name, so all Ocean.Data entries come before all Ocean.Proto entries, and the Proto
            // numbering continues at 50 with no gap.
            knownTypes.Add(typeof(Ocean.Data.Team), 48);
            knownTypes.Add(typeof(Ocean.Data.Team.Dummy), 49);
            // The Ocean.Proto part starts here at 50. Names are sorted alphabetically with case
            // ignored, and a parent comes before its nested types. For example, AdBonusResult at
            // 68, AddFriend at 70 and AdWatched at 74 follow that order, although a case-sensitive
            // ordinal sort would place AdWatched before AddFriend.
            knownTypes.Add(typeof(Ocean.Proto.AABB3), 50);
            // Ocean.Proto.Achievement at 51 and Ocean.Data.Achievement at 0 share a simple name
            // but live in different namespaces. They are different keys, so both Adds succeed and
            // each keeps its own number.
            knownTypes.Add(typeof(Ocean.Proto.Achievement), 51);
            // Most message types here are followed by their nested Opcode, so the message takes n
            // and its Opcode takes n+1: AchievementData is 52 and AchievementData.Opcode is 53.
            // Types with no nested entry, such as AABB3 at 50 and Achievement at 51, take a single
            // number.
            knownTypes.Add(typeof(Ocean.Proto.AchievementData), 52);
            knownTypes.Add(typeof(Ocean.Proto.AchievementData.Opcode), 53);
            knownTypes.Add(typeof(Ocean.Proto.AchievementProgress), 54);
            knownTypes.Add(typeof(Ocean.Proto.AchievementProgress.Opcode), 55);
            knownTypes.Add(typeof(Ocean.Proto.AchievementUnlocked), 56);
            knownTypes.Add(typeof(Ocean.Proto.AchievementUnlocked.Opcode), 57);
            knownTypes.Add(typeof(Ocean.Proto.Ack), 58);
            knownTypes.Add(typeof(Ocean.Proto.Ack.Opcode), 59);
            knownTypes.Add(typeof(Ocean.Proto.AckSyncPhys), 60);
            knownTypes.Add(typeof(Ocean.Proto.AckSyncPhys.Opcode), 61);
            knownTypes.Add(typeof(Ocean.Proto.ActiveShip), 62);
            knownTypes.Add(typeof(Ocean.Proto.ActiveShip.Opcode), 63);
            knownTypes.Add(typeof(Ocean.Proto.ActiveShipChanged), 64);
            knownTypes.Add(typeof(Ocean.Proto.ActiveShipChanged.Opcode), 65);
            knownTypes.Add(typeof(Ocean.Proto.ActiveWeaponChanged), 66);
            knownTypes.Add(typeof(Ocean.Proto.ActiveWeaponChanged.Opcode), 67);
            knownTypes.Add(typeof(Ocean.Proto.AdBonusResult), 68);
            knownTypes.Add(typeof(Ocean.Proto.AdBonusResult.Opcode), 69);
            knownTypes.Add(typeof(Ocean.Proto.AddFriend), 70);
            knownTypes.Add(typeof(Ocean.Proto.AddFriend.Opcode), 71);
            knownTypes.Add(typeof(Ocean.Proto.AddInventory), 72);
            knownTypes.Add(typeof(Ocean.Proto.AddInventory.Opcode), 73);
            knownTypes.Add(typeof(Ocean.Proto.AdWatched), 74);
            knownTypes.Add(typeof(Ocean.Proto.AdWatched.Opcode), 75);
            // ArenaInfo has two nested types, Player and Team, and no Opcode entry, so it spans 76
            // through 78. ArenaResult then spans 79 through 84 with five nested types sorted by
            // name, Opcode among them at 80.
            knownTypes.Add(typeof(Ocean.Proto.ArenaInfo), 76);
            knownTypes.Add(typeof(Ocean.Proto.ArenaInfo.Player), 77);
            knownTypes.Add(typeof(Ocean.Proto.ArenaInfo.Team), 78);
            knownTypes.Add(typeof(Ocean.Proto.ArenaResult), 79);
            knownTypes.Add(typeof(Ocean.Proto.ArenaResult.Opcode), 80);
            knownTypes.Add(typeof(Ocean.Proto.ArenaResult.Player), 81);
            knownTypes.Add(typeof(Ocean.Proto.ArenaResult.Resource), 82);
            knownTypes.Add(typeof(Ocean.Proto.ArenaResult.Result), 83);
            knownTypes.Add(typeof(Ocean.Proto.ArenaResult.Team), 84);
            knownTypes.Add(typeof(Ocean.Proto.ArenaState), 85);
            knownTypes.Add(typeof(Ocean.Proto.ArenaState.Opcode), 86);
            knownTypes.Add(typeof(Ocean.Proto.ArenaState.State), 87);
            knownTypes.Add(typeof(Ocean.Proto.BuffDurationChanged), 88);
            knownTypes.Add(typeof(Ocean.Proto.BuffDurationChanged.Opcode), 89);
            knownTypes.Add(typeof(Ocean.Proto.BuffEnded), 90);
            knownTypes.Add(typeof(Ocean.Proto.BuffEnded.Opcode), 91);
            // BundledMessage at 92 has no nested entry, so the numbering shifts by one:
            // BuyInventorySlots now takes the odd number 93 and its Opcode the even 94. Whether a
            // number is odd or even means nothing here; only the position in the list decides it.
            knownTypes.Add(typeof(Ocean.Proto.BundledMessage), 92);
            knownTypes.Add(typeof(Ocean.Proto.BuyInventorySlots), 93);
            knownTypes.Add(typeof(Ocean.Proto.BuyInventorySlots.Opcode), 94);
            knownTypes.Add(typeof(Ocean.Proto.BuyInventorySlotsResult), 95);
            knownTypes.Add(typeof(Ocean.Proto.BuyInventorySlotsResult.Opcode), 96);
            knownTypes.Add(typeof(Ocean.Proto.BuyItem), 97);
            knownTypes.Add(typeof(Ocean.Proto.BuyItem.Opcode), 98);
            knownTypes.Add(typeof(Ocean.Proto.BuyItem.Purchase), 99);
            knownTypes.Add(typeof(Ocean.Proto.BuyResult), 100);
            knownTypes.Add(typeof(Ocean.Proto.BuyResult.Opcode), 101);
            knownTypes.Add(typeof(Ocean.Proto.BuyShip), 102);
            knownTypes.Add(typeof(Ocean.Proto.BuyShip.Opcode), 103);
            knownTypes.Add(typeof(Ocean.Proto.CancelGuildInvite), 104);
            knownTypes.Add(typeof(Ocean.Proto.CancelGuildInvite.Opcode), 105);
            knownTypes.Add(typeof(Ocean.Proto.CancelMatchmaking), 106);
            knownTypes.Add(typeof(Ocean.Proto.CancelMatchmaking.Opcode), 107);
            knownTypes.Add(typeof(Ocean.Proto.CaptainLevel), 108);
            knownTypes.Add(typeof(Ocean.Proto.CaptainLevel.Opcode), 109);
            knownTypes.Add(typeof(Ocean.Proto.CaptainLevelUp), 110);
            knownTypes.Add(typeof(Ocean.Proto.CaptainLevelUp.Opcode), 111);
            knownTypes.Add(typeof(Ocean.Proto.CaptureScore), 112);
            knownTypes.Add(typeof(Ocean.Proto.CaptureState), 113);
            knownTypes.Add(typeof(Ocean.Proto.CaptureState.Opcode), 114);
            knownTypes.Add(typeof(Ocean.Proto.ChangeServer), 115);
            knownTypes.Add(typeof(Ocean.Proto.ChangeServer.Opcode), 116);
            // Channel has three nested types, Reliability, Semantic and State, at 118 through 120.
            // Chat follows at 121, with its Opcode at 122.
            knownTypes.Add(typeof(Ocean.Proto.Channel), 117);
            knownTypes.Add(typeof(Ocean.Proto.Channel.Reliability), 118);
            knownTypes.Add(typeof(Ocean.Proto.Channel.Semantic), 119);
            knownTypes.Add(typeof(Ocean.Proto.Channel.State), 120);
            knownTypes.Add(typeof(Ocean.Proto.Chat), 121);
            knownTypes.Add(typeof(Ocean.Proto.Chat.Opcode), 122);
            knownTypes.Add(typeof(Ocean.Proto.CheckAchievement), 123);
            knownTypes.Add(typeof(Ocean.Proto.CheckAchievement.Opcode), 124);
            knownTypes.Add(typeof(Ocean.Proto.CheckUserNameAvailability), 125);
            knownTypes.Add(typeof(Ocean.Proto.CheckUserNameAvailability.Opcode), 126);
            knownTypes.Add(typeof(Ocean.Proto.Claim), 127);
            knownTypes.Add(typeof(Ocean.Proto.Claim.Opcode), 128);
            knownTypes.Add(typeof(Ocean.Proto.ClaimAchievementReward), 129);
            knownTypes.Add(typeof(Ocean.Proto.ClaimAchievementReward.Opcode), 130);
            knownTypes.Add(typeof(Ocean.Proto.ClaimOfferFailed), 131);
            knownTypes.Add(typeof(Ocean.Proto.ClaimOfferFailed.Opcode), 132);
            knownTypes.Add(typeof(Ocean.Proto.ClearSkills), 133);
            knownTypes.Add(typeof(Ocean.Proto.ClearSkills.Opcode), 134);
            knownTypes.Add(typeof(Ocean.Proto.CombatState), 135);
            knownTypes.Add(typeof(Ocean.Proto.CombatState.Opcode), 136);
            // Ocean.Proto.Constants at 137 is a different key from Ocean.Data.Constants at 6. This
            // one has no nested entry, so Crew follows directly at 138.
            knownTypes.Add(typeof(Ocean.Proto.Constants), 137);
            knownTypes.Add(typeof(Ocean.Proto.Crew), 138);
            knownTypes.Add(typeof(Ocean.Proto.Crew.Opcode), 139);
            // CrewMember at 140 comes after Crew.Opcode at 139 because the period in a nested name
            // sorts before any letter. A parent's nested types therefore come ahead of longer
            // names that begin with the parent's name, here CrewMember and CrewTraining.
            knownTypes.Add(typeof(Ocean.Proto.CrewMember), 140);
            knownTypes.Add(typeof(Ocean.Proto.CrewTraining), 141);
            knownTypes.Add(typeof(Ocean.Proto.CrewTraining.Opcode), 142);
            knownTypes.Add(typeof(Ocean.Proto.DatabaseInfo), 143);
            knownTypes.Add(typeof(Ocean.Proto.DatabaseInfo.Opcode), 144);
            // The Debug-prefixed types run in one unbroken block, from DebugAddAchievementProgress
            // at 145 to DebugWipeAccount.Opcode at 232. Each of them is paired with its Opcode,
            // giving 44 pairs and 88 numbers.
            knownTypes.Add(typeof(Ocean.Proto.DebugAddAchievementProgress), 145);
            knownTypes.Add(typeof(Ocean.Proto.DebugAddAchievementProgress.Opcode), 146);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdInfo), 147);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdInfo.Opcode), 148);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdjustServerTimeOffset), 149);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdjustServerTimeOffset.Opcode), 150);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdPlacement), 151);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdPlacement.Opcode), 152);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdShow), 153);
            knownTypes.Add(typeof(Ocean.Proto.DebugAdShow.Opcode), 154);
            knownTypes.Add(typeof(Ocean.Proto.DebugAllItems), 155);
            knownTypes.Add(typeof(Ocean.Proto.DebugAllItems.Opcode), 156);
            knownTypes.Add(typeof(Ocean.Proto.DebugAnalyticsEvent), 157);
            knownTypes.Add(typeof(Ocean.Proto.DebugAnalyticsEvent.Opcode), 158);
            knownTypes.Add(typeof(Ocean.Proto.DebugAssert), 159);
            knownTypes.Add(typeof(Ocean.Proto.DebugAssert.Opcode), 160);
            knownTypes.Add(typeof(Ocean.Proto.DebugBulletTrajectory), 161);
            knownTypes.Add(typeof(Ocean.Proto.DebugBulletTrajectory.Opcode), 162);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeConfig), 163);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeConfig.Opcode), 164);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeDefaultLevel), 165);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeDefaultLevel.Opcode), 166);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeInfamy), 167);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeInfamy.Opcode), 168);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeTeamSize), 169);
            knownTypes.Add(typeof(Ocean.Proto.DebugChangeTeamSize.Opcode), 170);
            knownTypes.Add(typeof(Ocean.Proto.DebugCheatItems), 171);
            knownTypes.Add(typeof(Ocean.Proto.DebugCheatItems.Opcode), 172);
            knownTypes.Add(typeof(Ocean.Proto.DebugCheatPerks), 173);
            knownTypes.Add(typeof(Ocean.Proto.DebugCheatPerks.Opcode), 174);
            knownTypes.Add(typeof(Ocean.Proto.DebugCheatShip), 175);
            knownTypes.Add(typeof(Ocean.Proto.DebugCheatShip.Opcode), 176);
            knownTypes.Add(typeof(Ocean.Proto.DebugClearInventory), 177);
            knownTypes.Add(typeof(Ocean.Proto.DebugClearInventory.Opcode), 178);
            knownTypes.Add(typeof(Ocean.Proto.DebugDisableTimeout), 179);
            knownTypes.Add(typeof(Ocean.Proto.DebugDisableTimeout.Opcode), 180);
            knownTypes.Add(typeof(Ocean.Proto.DebugDoUpgrade), 181);
            knownTypes.Add(typeof(Ocean.Proto.DebugDoUpgrade.Opcode), 182);
            knownTypes.Add(typeof(Ocean.Proto.DebugDropBuoy), 183);
            knownTypes.Add(typeof(Ocean.Proto.DebugDropBuoy.Opcode), 184);
            knownTypes.Add(typeof(Ocean.Proto.DebugDumpItems), 185);
            knownTypes.Add(typeof(Ocean.Proto.DebugDumpItems.Opcode), 186);
            knownTypes.Add(typeof(Ocean.Proto.DebugForceStartMatches), 187);
            knownTypes.Add(typeof(Ocean.Proto.DebugForceStartMatches.Opcode), 188);
            knownTypes.Add(typeof(Ocean.Proto.DebugKill), 189);
            knownTypes.Add(typeof(Ocean.Proto.DebugKill.Opcode), 190);
            knownTypes.Add(typeof(Ocean.Proto.DebugKillServer), 191);
            knownTypes.Add(typeof(Ocean.Proto.DebugKillServer.Opcode), 192);
            knownTypes.Add(typeof(Ocean.Proto.DebugLargePacket), 193);
            knownTypes.Add(typeof(Ocean.Proto.DebugLargePacket.Opcode), 194);
            knownTypes.Add(typeof(Ocean.Proto.DebugLines), 195);
            knownTypes.Add(typeof(Ocean.Proto.DebugLines.Opcode), 196);
            knownTypes.Add(typeof(Ocean.Proto.DebugMaxCrew), 197);
            knownTypes.Add(typeof(Ocean.Proto.DebugMaxCrew.Opcode), 198);
            knownTypes.Add(typeof(Ocean.Proto.DebugMessage), 199);
            knownTypes.Add(typeof(Ocean.Proto.DebugMessage.Opcode), 200);
            knownTypes.Add(typeof(Ocean.Proto.DebugOBBs), 201);
            knownTypes.Add(typeof(Ocean.Proto.DebugOBBs.Opcode), 202);
            knownTypes.Add(typeof(Ocean.Proto.DebugPing), 203);
            knownTypes.Add(typeof(Ocean.Proto.DebugPing.Opcode), 204);
            knownTypes.Add(typeof(Ocean.Proto.DebugPong), 205);
            knownTypes.Add(typeof(Ocean.Proto.DebugPong.Opcode), 206);
            knownTypes.Add(typeof(Ocean.Proto.DebugServerTimeOffset), 207);
            knownTypes.Add(typeof(Ocean.Proto.DebugServerTimeOffset.Opcode), 208);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetInventory), 209);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetInventory.Opcode), 210);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetName), 211);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetName.Opcode), 212);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetShipCollision), 213);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetShipCollision.Opcode), 214);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetTalents), 215);
            knownTypes.Add(typeof(Ocean.Proto.DebugSetTalents.Opcode), 216);
            knownTypes.Add(typeof(Ocean.Proto.DebugSnap), 217);
            knownTypes.Add(typeof(Ocean.Proto.DebugSnap.Opcode), 218);
            knownTypes.Add(typeof(Ocean.Proto.DebugTeleport), 219);
            knownTypes.Add(typeof(Ocean.Proto.DebugTeleport.Opcode), 220);
            knownTypes.Add(typeof(Ocean.Proto.DebugTestUsername), 221);
            knownTypes.Add(typeof(Ocean.Proto.DebugTestUsername.Opcode), 222);
            knownTypes.Add(typeof(Ocean.Proto.DebugUpgrade), 223);
            knownTypes.Add(typeof(Ocean.Proto.DebugUpgrade.Opcode), 224);
            knownTypes.Add(typeof(Ocean.Proto.DebugVecs), 225);
            knownTypes.Add(typeof(Ocean.Proto.DebugVecs.Opcode), 226);
            knownTypes.Add(typeof(Ocean.Proto.DebugView), 227);
            knownTypes.Add(typeof(Ocean.Proto.DebugView.Opcode), 228);
            knownTypes.Add(typeof(Ocean.Proto.DebugWaterSnapshot), 229);
            knownTypes.Add(typeof(Ocean.Proto.DebugWaterSnapshot.Opcode), 230);
            knownTypes.Add(typeof(Ocean.Proto.DebugWipeAccount), 231);
            knownTypes.Add(typeof(Ocean.Proto.DebugWipeAccount.Opcode), 232);
            knownTypes.Add(typeof(Ocean.Proto.DenyJoinRequest), 233);
            knownTypes.Add(typeof(Ocean.Proto.DenyJoinRequest.Opcode), 234);
            knownTypes.Add(typeof(Ocean.Proto.DownloadMessages), 235);
            knownTypes.Add(typeof(Ocean.Proto.DownloadMessages.Opcode), 236);
            knownTypes.Add(typeof(Ocean.Proto.Emote), 237);
            // Emote has two nested types ordered by name, Action at 238 and Opcode at 239. Its
            // Opcode is therefore not the n+1 value that most messages' Opcodes receive.
            knownTypes.Add(typeof(Ocean.Proto.Emote.Action), 238);
            knownTypes.Add(typeof(Ocean.Proto.Emote.Opcode), 239);
            knownTypes.Add(typeof(Ocean.Proto.Evolution), 240);
            knownTypes.Add(typeof(Ocean.Proto.Evolution.Opcode), 241);
            knownTypes.Add(typeof(Ocean.Proto.EvolutionResult), 242);
            knownTypes.Add(typeof(Ocean.Proto.EvolutionResult.Opcode), 243);
            knownTypes.Add(typeof(Ocean.Proto.FleetCreate), 244);
            knownTypes.Add(typeof(Ocean.Proto.FleetCreate.Opcode), 245);
            knownTypes.Add(typeof(Ocean.Proto.ForceStartMatches), 246);
            knownTypes.Add(typeof(Ocean.Proto.ForceStartMatches.Opcode), 247);
            knownTypes.Add(typeof(Ocean.Proto.FreeShopSkip), 248);
            knownTypes.Add(typeof(Ocean.Proto.FreeShopSkip.Opcode), 249);
            knownTypes.Add(typeof(Ocean.Proto.Friend), 250);
            // Friend and Friends are separate keys. Friend at 250 is followed by its nested Status
            // at 251, then Friends at 252 with its Opcode at 253.
            knownTypes.Add(typeof(Ocean.Proto.Friend.Status), 251);
            knownTypes.Add(typeof(Ocean.Proto.Friends), 252);
            knownTypes.Add(typeof(Ocean.Proto.Friends.Opcode), 253);
            knownTypes.Add(typeof(Ocean.Proto.FuseItems), 254);
            knownTypes.Add(typeof(Ocean.Proto.FuseItems.Opcode), 255);
            knownTypes.Add(typeof(Ocean.Proto.FuseResult), 256);
            knownTypes.Add(typeof(Ocean.Proto.FuseResult.Opcode), 257);
            knownTypes.Add(typeof(Ocean.Proto.GameTrace), 258);
            knownTypes.Add(typeof(Ocean.Proto.GameTrace.Event), 259);
            knownTypes.Add(typeof(Ocean.Proto.GetDatabaseInfo), 260);
            knownTypes.Add(typeof(Ocean.Proto.GetDatabaseInfo.Opcode), 261);
            knownTypes.Add(typeof(Ocean.Proto.GetGuildInfo), 262);
            knownTypes.Add(typeof(Ocean.Proto.GetGuildInfo.Opcode), 263);
            knownTypes.Add(typeof(Ocean.Proto.GetPlayerProfile), 264);
            knownTypes.Add(typeof(Ocean.Proto.GetPlayerProfile.Opcode), 265);
            knownTypes.Add(typeof(Ocean.Proto.GroupError), 266);
            // GroupError.Code at 267 sorts before Opcode, which lands at 268.
            knownTypes.Add(typeof(Ocean.Proto.GroupError.Code), 267);
            knownTypes.Add(typeof(Ocean.Proto.GroupError.Opcode), 268);
            knownTypes.Add(typeof(Ocean.Proto.GroupInfo), 269);
            knownTypes.Add(typeof(Ocean.Proto.GroupInfo.Opcode), 270);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage), 271);
            // GroupMessage at 271 has eleven nested types, ten whose names end in Params plus
            // Opcode, filling 272 through 282. OnlineParams sorts before Opcode because n comes
            // before p in the third letter.
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.ChatParams), 272);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.DenyParams), 273);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.InviteParams), 274);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.JoinParams), 275);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.KickParams), 276);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.LeaveParams), 277);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.MatchParams), 278);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.MemberFlagsParams), 279);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.OfferParams), 280);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.OnlineParams), 281);
            knownTypes.Add(typeof(Ocean.Proto.GroupMessage.Opcode), 282);
            knownTypes.Add(typeof(Ocean.Proto.GroupStatus), 283);
            knownTypes.Add(typeof(Ocean.Proto.GroupStatus.Opcode), 284);
            // GroupStatus.StatusCode at 285 follows the Opcode at 284, again by name order.
            knownTypes.Add(typeof(Ocean.Proto.GroupStatus.StatusCode), 285);
            knownTypes.Add(typeof(Ocean.Proto.GuildCreate), 286);
            knownTypes.Add(typeof(Ocean.Proto.GuildCreate.Opcode), 287);
            knownTypes.Add(typeof(Ocean.Proto.GuildSearch), 288);
            knownTypes.Add(typeof(Ocean.Proto.GuildSearch.Opcode), 289);
            knownTypes.Add(typeof(Ocean.Proto.GuildSearchResults), 290);
            // GuildSearchResults takes 290, and its nested Guild, Opcode and SearchStatus take 291
            // through 293 in name order.
            knownTypes.Add(typeof(Ocean.Proto.GuildSearchResults.Guild), 291);
            knownTypes.Add(typeof(Ocean.Proto.GuildSearchResults.Opcode), 292);
            knownTypes.Add(typeof(Ocean.Proto.GuildSearchResults.SearchStatus), 293);
            knownTypes.Add(typeof(Ocean.Proto.HealthChange), 294);
            knownTypes.Add(typeof(Ocean.Proto.HealthChange.Opcode), 295);
            knownTypes.Add(typeof(Ocean.Proto.Hello), 296);
            knownTypes.Add(typeof(Ocean.Proto.Hello.Opcode), 297);
            knownTypes.Add(typeof(Ocean.Proto.HurryCrewTraining), 298);
            knownTypes.Add(typeof(Ocean.Proto.HurryCrewTraining.Opcode), 299);
            knownTypes.Add(typeof(Ocean.Proto.HurryRespec), 300);
            knownTypes.Add(typeof(Ocean.Proto.HurryRespec.Opcode), 301);
            knownTypes.Add(typeof(Ocean.Proto.HurryShop), 302);
            knownTypes.Add(typeof(Ocean.Proto.HurryShop.Opcode), 303);
            knownTypes.Add(typeof(Ocean.Proto.Impulse), 304);
            knownTypes.Add(typeof(Ocean.Proto.Impulse.Opcode), 305);
            knownTypes.Add(typeof(Ocean.Proto.InAppPurchase), 306);
            knownTypes.Add(typeof(Ocean.Proto.InAppPurchase.Opcode), 307);
            knownTypes.Add(typeof(Ocean.Proto.InAppPurchase.Provider), 308);
            knownTypes.Add(typeof(Ocean.Proto.InAppPurchaseSucceeded), 309);
            knownTypes.Add(typeof(Ocean.Proto.InAppPurchaseSucceeded.Opcode), 310);
            knownTypes.Add(typeof(Ocean.Proto.Infamy), 311);
            knownTypes.Add(typeof(Ocean.Proto.Infamy.Opcode), 312);
            knownTypes.Add(typeof(Ocean.Proto.InputLatency), 313);
            knownTypes.Add(typeof(Ocean.Proto.InputLatency.Opcode), 314);
            knownTypes.Add(typeof(Ocean.Proto.InputUpdate), 315);
            knownTypes.Add(typeof(Ocean.Proto.InputUpdate.Opcode), 316);
            knownTypes.Add(typeof(Ocean.Proto.Inventory), 317);
            knownTypes.Add(typeof(Ocean.Proto.Inventory.Opcode), 318);
            knownTypes.Add(typeof(Ocean.Proto.InventorySizeChanged), 319);
            knownTypes.Add(typeof(Ocean.Proto.InventorySizeChanged.Opcode), 320);
            knownTypes.Add(typeof(Ocean.Proto.InviteToGroup), 321);
            knownTypes.Add(typeof(Ocean.Proto.InviteToGroup.Opcode), 322);
            knownTypes.Add(typeof(Ocean.Proto.Item), 323);
            knownTypes.Add(typeof(Ocean.Proto.Item.Opcode), 324);
            knownTypes.Add(typeof(Ocean.Proto.ItemActivate), 325);
            knownTypes.Add(typeof(Ocean.Proto.ItemActivate.Opcode), 326);
            knownTypes.Add(typeof(Ocean.Proto.Join), 327);
            knownTypes.Add(typeof(Ocean.Proto.Join.Opcode), 328);
            knownTypes.Add(typeof(Ocean.Proto.JoinGroup), 329);
            knownTypes.Add(typeof(Ocean.Proto.JoinGroup.Opcode), 330);
            knownTypes.Add(typeof(Ocean.Proto.JoinMatchmaking), 331);
            knownTypes.Add(typeof(Ocean.Proto.JoinMatchmaking.Opcode), 332);
            knownTypes.Add(typeof(Ocean.Proto.KickFromGroup), 333);
            knownTypes.Add(typeof(Ocean.Proto.KickFromGroup.Opcode), 334);
            knownTypes.Add(typeof(Ocean.Proto.LargePacket), 335);
            knownTypes.Add(typeof(Ocean.Proto.LargePacket.Opcode), 336);
            knownTypes.Add(typeof(Ocean.Proto.Leaderboard), 337);
            // Leaderboard at 337 has three nested types in name order: Entry at 338, Opcode at 339
            // and Type at 340.
            knownTypes.Add(typeof(Ocean.Proto.Leaderboard.Entry), 338);
            knownTypes.Add(typeof(Ocean.Proto.Leaderboard.Opcode), 339);
            knownTypes.Add(typeof(Ocean.Proto.Leaderboard.Type), 340);
            knownTypes.Add(typeof(Ocean.Proto.Leave), 341);
            knownTypes.Add(typeof(Ocean.Proto.Leave.Opcode), 342);
            knownTypes.Add(typeof(Ocean.Proto.LeaveGroup), 343);
            knownTypes.Add(typeof(Ocean.Proto.LeaveGroup.Opcode), 344);
            knownTypes.Add(typeof(Ocean.Proto.LeaveMatch), 345);
            knownTypes.Add(typeof(Ocean.Proto.LeaveMatch.Opcode), 346);
            // Line3 at 347 follows LeaveMatch.Opcode at 346 because i sorts after e in the second
            // letter. It has no nested entry, so LoadMap follows at 348.
            knownTypes.Add(typeof(Ocean.Proto.Line3), 347);
            knownTypes.Add(typeof(Ocean.Proto.LoadMap), 348);
            knownTypes.Add(typeof(Ocean.Proto.LoadMap.Opcode), 349);
            knownTypes.Add(typeof(Ocean.Proto.LocalChat), 350);
            knownTypes.Add(typeof(Ocean.Proto.LocalChat.Opcode), 351);
            knownTypes.Add(typeof(Ocean.Proto.LocalChat.Scope), 352);
            knownTypes.Add(typeof(Ocean.Proto.MapReady), 353);
            // MapReady.IsEmpty at 354 sorts before Opcode, which moves MapReady's Opcode to 355.
            knownTypes.Add(typeof(Ocean.Proto.MapReady.IsEmpty), 354);
            knownTypes.Add(typeof(Ocean.Proto.MapReady.Opcode), 355);
            knownTypes.Add(typeof(Ocean.Proto.MapTravel), 356);
            knownTypes.Add(typeof(Ocean.Proto.MapTravel.Opcode), 357);
            knownTypes.Add(typeof(Ocean.Proto.MatchmakingCanceled), 358);
            knownTypes.Add(typeof(Ocean.Proto.MatchmakingCanceled.Opcode), 359);
            knownTypes.Add(typeof(Ocean.Proto.MatchmakingStats), 360);
            knownTypes.Add(typeof(Ocean.Proto.MatchmakingStats.Opcode), 361);
            knownTypes.Add(typeof(Ocean.Proto.MemberInfo), 362);
            // MemberInfo at 362 has no nested entry, so MessageBundle and its Opcode take 363 and
            // 364.
            knownTypes.Add(typeof(Ocean.Proto.MessageBundle), 363);
            knownTypes.Add(typeof(Ocean.Proto.MessageBundle.Opcode), 364);
            knownTypes.Add(typeof(Ocean.Proto.MoveItem), 365);
            knownTypes.Add(typeof(Ocean.Proto.MoveItem.Opcode), 366);
            knownTypes.Add(typeof(Ocean.Proto.NewBoat), 367);
            knownTypes.Add(typeof(Ocean.Proto.NewBoat.Opcode), 368);
            knownTypes.Add(typeof(Ocean.Proto.NewBuff), 369);
            knownTypes.Add(typeof(Ocean.Proto.NewBuff.Opcode), 370);
            knownTypes.Add(typeof(Ocean.Proto.NewObject), 371);
            knownTypes.Add(typeof(Ocean.Proto.NewObject.Opcode), 372);
            knownTypes.Add(typeof(Ocean.Proto.NewRope), 373);
            knownTypes.Add(typeof(Ocean.Proto.NewRope.Opcode), 374);
            // NewRope.Params at 375 follows NewRope.Opcode at 374 because O sorts before P.
            knownTypes.Add(typeof(Ocean.Proto.NewRope.Params), 375);
            // OBB3 at 376 sits between NewRope.Params and OpenItem because b sorts before p in the
            // second letter.
            knownTypes.Add(typeof(Ocean.Proto.OBB3), 376);
            knownTypes.Add(typeof(Ocean.Proto.OpenItem), 377);
            knownTypes.Add(typeof(Ocean.Proto.OpenItem.Opcode), 378);
            knownTypes.Add(typeof(Ocean.Proto.OpenLeaderboard), 379);
            knownTypes.Add(typeof(Ocean.Proto.OpenLeaderboard.Opcode), 380);
            knownTypes.Add(typeof(Ocean.Proto.OpenResult), 381);
            knownTypes.Add(typeof(Ocean.Proto.OpenResult.Opcode), 382);
            knownTypes.Add(typeof(Ocean.Proto.OutOfSync), 383);
            knownTypes.Add(typeof(Ocean.Proto.OutOfSync.Opcode), 384);
            knownTypes.Add(typeof(Ocean.Proto.PhysUpdate), 385);
            knownTypes.Add(typeof(Ocean.Proto.PhysUpdate.Opcode), 386);
            knownTypes.Add(typeof(Ocean.Proto.PickTalent), 387);
            knownTypes.Add(typeof(Ocean.Proto.PickTalent.Opcode), 388);
            knownTypes.Add(typeof(Ocean.Proto.PlayerProfile), 389);
            // PlayerProfile.Achievement at 390 is a nested type and a key distinct from the two
            // top-level Achievement types at 0 and 51. The Opcode that follows at 391 sorts after
            // it by name.
            knownTypes.Add(typeof(Ocean.Proto.PlayerProfile.Achievement), 390);
            knownTypes.Add(typeof(Ocean.Proto.PlayerProfile.Opcode), 391);
            knownTypes.Add(typeof(Ocean.Proto.PlayerProfileGetFailed), 392);
            knownTypes.Add(typeof(Ocean.Proto.PlayerProfileGetFailed.Opcode), 393);
            knownTypes.Add(typeof(Ocean.Proto.Projectile), 394);
            knownTypes.Add(typeof(Ocean.Proto.Projectile.Opcode), 395);
            knownTypes.Add(typeof(Ocean.Proto.ProjectileCreate), 396);
            knownTypes.Add(typeof(Ocean.Proto.ProjectileCreate.Opcode), 397);
            knownTypes.Add(typeof(Ocean.Proto.ProjectileDestroy), 398);
            knownTypes.Add(typeof(Ocean.Proto.ProjectileDestroy.Opcode), 399);
            // ProjectileDestroy has two nested types, Opcode at 399 and Reason at 400.
            // ProjectileState at 401 and Quaternion at 402 take one number each.
            knownTypes.Add(typeof(Ocean.Proto.ProjectileDestroy.Reason), 400);
            knownTypes.Add(typeof(Ocean.Proto.ProjectileState), 401);
            knownTypes.Add(typeof(Ocean.Proto.Quaternion), 402);
            knownTypes.Add(typeof(Ocean.Proto.Quit), 403);
            knownTypes.Add(typeof(Ocean.Proto.Quit.Opcode), 404);
            knownTypes.Add(typeof(Ocean.Proto.Ray), 405);
            knownTypes.Add(typeof(Ocean.Proto.Ray.Opcode), 406);
            knownTypes.Add(typeof(Ocean.Proto.RayResult), 407);
            knownTypes.Add(typeof(Ocean.Proto.RayResult.Opcode), 408);
            // RayStatus at 409 has no nested entry. RayResult and its Opcode just above it take
            // 407 and 408.
            knownTypes.Add(typeof(Ocean.Proto.RayStatus), 409);
            knownTypes.Add(typeof(Ocean.Proto.RefuseInviteOrRetractJoinRequest), 410);
            knownTypes.Add(typeof(Ocean.Proto.RefuseInviteOrRetractJoinRequest.Opcode), 411);
            // ReliableHeader at 412 also takes a single number, so RemoveBoat starts at 413.
            knownTypes.Add(typeof(Ocean.Proto.ReliableHeader), 412);
            knownTypes.Add(typeof(Ocean.Proto.RemoveBoat), 413);
            knownTypes.Add(typeof(Ocean.Proto.RemoveBoat.Opcode), 414);
            knownTypes.Add(typeof(Ocean.Proto.RemoveFriend), 415);
            knownTypes.Add(typeof(Ocean.Proto.RemoveFriend.Opcode), 416);
            knownTypes.Add(typeof(Ocean.Proto.RemoveInventory), 417);
            knownTypes.Add(typeof(Ocean.Proto.RemoveInventory.Opcode), 418);
            knownTypes.Add(typeof(Ocean.Proto.RemoveObject), 419);
            knownTypes.Add(typeof(Ocean.Proto.RemoveObject.Opcode), 420);
            // Resource at 421 and Resources at 422 are separate keys. Only Resources has a nested
            // Opcode, at 423.
            knownTypes.Add(typeof(Ocean.Proto.Resource), 421);
            knownTypes.Add(typeof(Ocean.Proto.Resources), 422);
            knownTypes.Add(typeof(Ocean.Proto.Resources.Opcode), 423);
            knownTypes.Add(typeof(Ocean.Proto.RespecTalents), 424);
            knownTypes.Add(typeof(Ocean.Proto.RespecTalents.Opcode), 425);
            knownTypes.Add(typeof(Ocean.Proto.RopeDestroyed), 426);
            knownTypes.Add(typeof(Ocean.Proto.RopeDestroyed.Opcode), 427);
            knownTypes.Add(typeof(Ocean.Proto.SalvagePerk), 428);
            knownTypes.Add(typeof(Ocean.Proto.SalvagePerk.Opcode), 429);
            knownTypes.Add(typeof(Ocean.Proto.SalvageResult), 430);
            knownTypes.Add(typeof(Ocean.Proto.SalvageResult.Opcode), 431);
            knownTypes.Add(typeof(Ocean.Proto.ScheduleServerMaintenance), 432);
            knownTypes.Add(typeof(Ocean.Proto.ScheduleServerMaintenance.Opcode), 433);
            knownTypes.Add(typeof(Ocean.Proto.SelectedWeapon), 434);
            knownTypes.Add(typeof(Ocean.Proto.SelectedWeapon.Opcode), 435);
            knownTypes.Add(typeof(Ocean.Proto.Self), 436);
            knownTypes.Add(typeof(Ocean.Proto.Self.Opcode), 437);
            knownTypes.Add(typeof(Ocean.Proto.SellItem), 438);
            knownTypes.Add(typeof(Ocean.Proto.SellItem.Opcode), 439);
            knownTypes.Add(typeof(Ocean.Proto.SequenceUpdate), 440);
            knownTypes.Add(typeof(Ocean.Proto.SequenceUpdate.Opcode), 441);
            knownTypes.Add(typeof(Ocean.Proto.ServerMaintenance), 442);
            knownTypes.Add(typeof(Ocean.Proto.ServerMaintenance.Opcode), 443);
            // ServerMaintenance at 442 has two nested types, Opcode at 443 and Scope at 444, in
            // name order.
            knownTypes.Add(typeof(Ocean.Proto.ServerMaintenance.Scope), 444);
            knownTypes.Add(typeof(Ocean.Proto.SessionEnded), 445);
            knownTypes.Add(typeof(Ocean.Proto.SessionEnded.Opcode), 446);
            // SessionEnded.Reason at 447 follows its Opcode at 446 because O sorts before R.
            knownTypes.Add(typeof(Ocean.Proto.SessionEnded.Reason), 447);
            knownTypes.Add(typeof(Ocean.Proto.SetGroupMemberFlags), 448);
            knownTypes.Add(typeof(Ocean.Proto.SetGroupMemberFlags.Opcode), 449);
            knownTypes.Add(typeof(Ocean.Proto.SetGuildProperties), 450);
            knownTypes.Add(typeof(Ocean.Proto.SetGuildProperties.Opcode), 451);
            knownTypes.Add(typeof(Ocean.Proto.SetName), 452);
            knownTypes.Add(typeof(Ocean.Proto.SetName.Opcode), 453);
            knownTypes.Add(typeof(Ocean.Proto.SetNameResult), 454);
            knownTypes.Add(typeof(Ocean.Proto.SetNameResult.Opcode), 455);
            knownTypes.Add(typeof(Ocean.Proto.SetOpenDatabaseConnections), 456);
            knownTypes.Add(typeof(Ocean.Proto.SetOpenDatabaseConnections.Opcode), 457);
            knownTypes.Add(typeof(Ocean.Proto.ShareItem), 458);
            knownTypes.Add(typeof(Ocean.Proto.ShareItem.Opcode), 459);
            knownTypes.Add(typeof(Ocean.Proto.ShipDeath), 460);
            knownTypes.Add(typeof(Ocean.Proto.ShipDeath.Opcode), 461);
            knownTypes.Add(typeof(Ocean.Proto.ShipPhysUpdate), 462);
            // ShipPhysUpdate.Encoding at 463 sorts before Opcode, so the Opcode lands at 464.
            knownTypes.Add(typeof(Ocean.Proto.ShipPhysUpdate.Encoding), 463);
            knownTypes.Add(typeof(Ocean.Proto.ShipPhysUpdate.Opcode), 464);
            knownTypes.Add(typeof(Ocean.Proto.ShipStatsData), 465);
            knownTypes.Add(typeof(Ocean.Proto.ShipStatsData.Opcode), 466);
            knownTypes.Add(typeof(Ocean.Proto.Shop), 467);
            knownTypes.Add(typeof(Ocean.Proto.Shop.Opcode), 468);
            knownTypes.Add(typeof(Ocean.Proto.ShopItem), 469);
            // ShopItem.State at 470 sorts between ShopItem at 469 and ShopSeen at 471 for the same
            // reason as CrewMember above.
            knownTypes.Add(typeof(Ocean.Proto.ShopItem.State), 470);
            knownTypes.Add(typeof(Ocean.Proto.ShopSeen), 471);
            knownTypes.Add(typeof(Ocean.Proto.ShopSeen.Opcode), 472);
            knownTypes.Add(typeof(Ocean.Proto.ShowMap), 473);
            knownTypes.Add(typeof(Ocean.Proto.ShowMap.Opcode), 474);
            knownTypes.Add(typeof(Ocean.Proto.SimulationMode), 475);
            knownTypes.Add(typeof(Ocean.Proto.SimulationMode.Opcode), 476);
            // SimulationMode.SimMode at 477 follows the Opcode at 476, since O sorts before S.
            knownTypes.Add(typeof(Ocean.Proto.SimulationMode.SimMode), 477);
            knownTypes.Add(typeof(Ocean.Proto.SkillData), 478);
            knownTypes.Add(typeof(Ocean.Proto.SkillData.Opcode), 479);
            knownTypes.Add(typeof(Ocean.Proto.SkillEffect), 480);
            // SkillEffect at 480 has no nested entry, so SlotPerk starts at 481.
            knownTypes.Add(typeof(Ocean.Proto.SlotPerk), 481);
            knownTypes.Add(typeof(Ocean.Proto.SlotPerk.Opcode), 482);
            knownTypes.Add(typeof(Ocean.Proto.SlotResult), 483);
            knownTypes.Add(typeof(Ocean.Proto.SlotResult.Opcode), 484);
            knownTypes.Add(typeof(Ocean.Proto.Stun), 485);
            knownTypes.Add(typeof(Ocean.Proto.Stun.Opcode), 486);
            knownTypes.Add(typeof(Ocean.Proto.SwapItems), 487);
            knownTypes.Add(typeof(Ocean.Proto.SwapItems.Opcode), 488);
            knownTypes.Add(typeof(Ocean.Proto.SyncPhys), 489);
            knownTypes.Add(typeof(Ocean.Proto.SyncPhys.Opcode), 490);
            knownTypes.Add(typeof(Ocean.Proto.TalentsRespeccing), 491);
            knownTypes.Add(typeof(Ocean.Proto.TalentsRespeccing.Opcode), 492);
            knownTypes.Add(typeof(Ocean.Proto.TimeSync), 493);
            knownTypes.Add(typeof(Ocean.Proto.TimeSync.Opcode), 494);
            knownTypes.Add(typeof(Ocean.Proto.TrainCrew), 495);
            knownTypes.Add(typeof(Ocean.Proto.TrainCrew.Opcode), 496);
            knownTypes.Add(typeof(Ocean.Proto.UpdateFriends), 497);
            knownTypes.Add(typeof(Ocean.Proto.UpdateFriends.Opcode), 498);
            knownTypes.Add(typeof(Ocean.Proto.UpdateInventory), 499);
            knownTypes.Add(typeof(Ocean.Proto.UpdateInventory.Opcode), 500);
            knownTypes.Add(typeof(Ocean.Proto.UpgradeShip), 501);
            knownTypes.Add(typeof(Ocean.Proto.UpgradeShip.Opcode), 502);
            knownTypes.Add(typeof(Ocean.Proto.UserNameAvailability), 503);
            knownTypes.Add(typeof(Ocean.Proto.UserNameAvailability.Opcode), 504);
            // Vector2 at 505 and Vector3 at 506 take one number each, with no nested entries.
            knownTypes.Add(typeof(Ocean.Proto.Vector2), 505);
            knownTypes.Add(typeof(Ocean.Proto.Vector3), 506);
            knownTypes.Add(typeof(Ocean.Proto.VisibilityGained), 507);
            knownTypes.Add(typeof(Ocean.Proto.VisibilityGained.Opcode), 508);
            // VisibilityLost.Opcode at 510 is the last entry: 510 plus one gives the 511 entries
            // the capacity argument allows for. A type appended after it would get 511, and the
            // dictionary would then grow once during this constructor.
            knownTypes.Add(typeof(Ocean.Proto.VisibilityLost), 509);
            knownTypes.Add(typeof(Ocean.Proto.VisibilityLost.Opcode), 510);
        }
    }
}
