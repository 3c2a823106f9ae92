/*
 * Converts the game's message objects to protocol-buffer bytes and back for the protobuf-net
 * runtime, with one explicit Write and Read pair per type. The base TypeModel turns a type into a
 * key through GetKeyImpl and knownTypes, then calls Serialize or Deserialize with that key. Each
 * switch casts the object and hands it to the static overload for that type. Write emits the known
 * fields through the Put, PutFixed, WriteEnum and Sub helpers and then replays any unknown fields.
 * Read loops over field headers until its message or sub-item ends, creating the instance when
 * given null, and nested messages recurse through Sub.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using ProtoBuf;

namespace Ocean.Proto
{
    // The rest of the precompiled model: the key lookup, the dispatch on the key, and Read/Write for the
    // messages that go on the wire, in the form of Serializer.ClaimToCrew.cs.
    public sealed partial class Serializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Maps each type this model handles to its key, the number both switches below dispatch
        /// on. The lookup is by exact Type, so a derived class finds no entry even when its base
        /// class is listed.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;

        /// <summary>
        /// Answers the base model's question of which key a type has with one dictionary probe. A
        /// type missing from knownTypes gets -1, which protobuf-net's TypeModel reads as a type
        /// outside this model, so the base class decides what happens to it rather than either
        /// switch here.
        /// </summary>
        protected override int GetKeyImpl(System.Type key)
        {
            int index;
            // TryGetValue avoids both a second lookup and the KeyNotFoundException the indexer
            // would throw for an unlisted type.
            return knownTypes.TryGetValue(key, out index) ? index : -1;
        }

        /// <summary>
        /// Receives the key GetKeyImpl produced and the object to write. The cast in each case
        /// picks the Write overload at compile time, so an object of another type under a listed
        /// key fails with InvalidCastException before any byte is written. Only the message's
        /// fields are written here; any header and length prefix around the whole message belong to
        /// the caller.
        /// </summary>
        protected override void Serialize(int key, object obj, ProtoWriter dest)
        {
            // Keys are not contiguous (18, then 50, 51, 52, 54 and onward up to 509), so each must
            // be copied exactly; a key present in knownTypes but missing from this switch reaches
            // the default branch.
            switch (key)
            {
                // Key 18 is the one type spelled with its full namespace,
                // Ocean.Data.Group.Properties; its Write and Read are the first pair further down.
                case 18: Write((Ocean.Data.Group.Properties)obj, dest); return;
                case 50: Write((AABB3)obj, dest); return;
                case 51: Write((Achievement)obj, dest); return;
                case 52: Write((AchievementData)obj, dest); return;
                case 54: Write((AchievementProgress)obj, dest); return;
                case 56: Write((AchievementUnlocked)obj, dest); return;
                case 58: Write((Ack)obj, dest); return;
                case 60: Write((AckSyncPhys)obj, dest); return;
                case 62: Write((ActiveShip)obj, dest); return;
                case 64: Write((ActiveShipChanged)obj, dest); return;
                case 66: Write((ActiveWeaponChanged)obj, dest); return;
                case 68: Write((AdBonusResult)obj, dest); return;
                case 70: Write((AddFriend)obj, dest); return;
                case 72: Write((AddInventory)obj, dest); return;
                case 74: Write((AdWatched)obj, dest); return;
                case 76: Write((ArenaInfo)obj, dest); return;
                case 77: Write((ArenaInfo.Player)obj, dest); return;
                case 78: Write((ArenaInfo.Team)obj, dest); return;
                case 79: Write((ArenaResult)obj, dest); return;
                case 81: Write((ArenaResult.Player)obj, dest); return;
                case 82: Write((ArenaResult.Resource)obj, dest); return;
                case 84: Write((ArenaResult.Team)obj, dest); return;
                case 85: Write((ArenaState)obj, dest); return;
                case 88: Write((BuffDurationChanged)obj, dest); return;
                case 90: Write((BuffEnded)obj, dest); return;
                case 92: Write((BundledMessage)obj, dest); return;
                case 93: Write((BuyInventorySlots)obj, dest); return;
                case 95: Write((BuyInventorySlotsResult)obj, dest); return;
                case 97: Write((BuyItem)obj, dest); return;
                case 99: Write((BuyItem.Purchase)obj, dest); return;
                case 100: Write((BuyResult)obj, dest); return;
                case 102: Write((BuyShip)obj, dest); return;
                case 104: Write((CancelGuildInvite)obj, dest); return;
                case 106: Write((CancelMatchmaking)obj, dest); return;
                case 108: Write((CaptainLevel)obj, dest); return;
                case 110: Write((CaptainLevelUp)obj, dest); return;
                case 112: Write((CaptureScore)obj, dest); return;
                case 113: Write((CaptureState)obj, dest); return;
                case 115: Write((ChangeServer)obj, dest); return;
                case 121: Write((Chat)obj, dest); return;
                case 123: Write((CheckAchievement)obj, dest); return;
                case 125: Write((CheckUserNameAvailability)obj, dest); return;
                case 127: Write((Claim)obj, dest); return;
                // Each Opcode key directly follows the key of the message it is nested in: 128
                // after Claim's 127, 130 after 129, and so on up to 139 after Crew's 138.
                case 128: Write((Claim.Opcode)obj, dest); return;
                case 129: Write((ClaimAchievementReward)obj, dest); return;
                case 130: Write((ClaimAchievementReward.Opcode)obj, dest); return;
                case 131: Write((ClaimOfferFailed)obj, dest); return;
                case 132: Write((ClaimOfferFailed.Opcode)obj, dest); return;
                case 133: Write((ClearSkills)obj, dest); return;
                case 134: Write((ClearSkills.Opcode)obj, dest); return;
                case 135: Write((CombatState)obj, dest); return;
                case 136: Write((CombatState.Opcode)obj, dest); return;
                case 137: Write((Constants)obj, dest); return;
                case 138: Write((Crew)obj, dest); return;
                case 139: Write((Crew.Opcode)obj, dest); return;
                case 140: Write((CrewMember)obj, dest); return;
                case 141: Write((CrewTraining)obj, dest); return;
                case 143: Write((DatabaseInfo)obj, dest); return;
                case 145: Write((DebugAddAchievementProgress)obj, dest); return;
                case 147: Write((DebugAdInfo)obj, dest); return;
                case 149: Write((DebugAdjustServerTimeOffset)obj, dest); return;
                case 151: Write((DebugAdPlacement)obj, dest); return;
                case 153: Write((DebugAdShow)obj, dest); return;
                case 155: Write((DebugAllItems)obj, dest); return;
                case 157: Write((DebugAnalyticsEvent)obj, dest); return;
                case 159: Write((DebugAssert)obj, dest); return;
                case 161: Write((DebugBulletTrajectory)obj, dest); return;
                case 163: Write((DebugChangeConfig)obj, dest); return;
                case 165: Write((DebugChangeDefaultLevel)obj, dest); return;
                case 167: Write((DebugChangeInfamy)obj, dest); return;
                case 169: Write((DebugChangeTeamSize)obj, dest); return;
                case 171: Write((DebugCheatItems)obj, dest); return;
                case 173: Write((DebugCheatPerks)obj, dest); return;
                case 175: Write((DebugCheatShip)obj, dest); return;
                case 177: Write((DebugClearInventory)obj, dest); return;
                case 179: Write((DebugDisableTimeout)obj, dest); return;
                case 181: Write((DebugDoUpgrade)obj, dest); return;
                case 183: Write((DebugDropBuoy)obj, dest); return;
                case 185: Write((DebugDumpItems)obj, dest); return;
                case 187: Write((DebugForceStartMatches)obj, dest); return;
                case 189: Write((DebugKill)obj, dest); return;
                case 191: Write((DebugKillServer)obj, dest); return;
                case 193: Write((DebugLargePacket)obj, dest); return;
                case 195: Write((DebugLines)obj, dest); return;
                case 197: Write((DebugMaxCrew)obj, dest); return;
                case 199: Write((DebugMessage)obj, dest); return;
                case 201: Write((DebugOBBs)obj, dest); return;
                case 203: Write((DebugPing)obj, dest); return;
                case 205: Write((DebugPong)obj, dest); return;
                case 207: Write((DebugServerTimeOffset)obj, dest); return;
                case 209: Write((DebugSetInventory)obj, dest); return;
                case 211: Write((DebugSetName)obj, dest); return;
                case 213: Write((DebugSetShipCollision)obj, dest); return;
                case 215: Write((DebugSetTalents)obj, dest); return;
                case 217: Write((DebugSnap)obj, dest); return;
                case 219: Write((DebugTeleport)obj, dest); return;
                case 221: Write((DebugTestUsername)obj, dest); return;
                case 223: Write((DebugUpgrade)obj, dest); return;
                case 225: Write((DebugVecs)obj, dest); return;
                case 227: Write((DebugView)obj, dest); return;
                case 229: Write((DebugWaterSnapshot)obj, dest); return;
                case 231: Write((DebugWipeAccount)obj, dest); return;
                case 233: Write((DenyJoinRequest)obj, dest); return;
                case 235: Write((DownloadMessages)obj, dest); return;
                case 237: Write((Emote)obj, dest); return;
                case 240: Write((Evolution)obj, dest); return;
                case 242: Write((EvolutionResult)obj, dest); return;
                case 244: Write((FleetCreate)obj, dest); return;
                case 246: Write((ForceStartMatches)obj, dest); return;
                case 248: Write((FreeShopSkip)obj, dest); return;
                case 252: Write((Friends)obj, dest); return;
                case 254: Write((FuseItems)obj, dest); return;
                case 256: Write((FuseResult)obj, dest); return;
                case 260: Write((GetDatabaseInfo)obj, dest); return;
                case 262: Write((GetGuildInfo)obj, dest); return;
                case 264: Write((GetPlayerProfile)obj, dest); return;
                case 266: Write((GroupError)obj, dest); return;
                case 269: Write((GroupInfo)obj, dest); return;
                case 271: Write((GroupMessage)obj, dest); return;
                case 272: Write((GroupMessage.ChatParams)obj, dest); return;
                case 273: Write((GroupMessage.DenyParams)obj, dest); return;
                case 274: Write((GroupMessage.InviteParams)obj, dest); return;
                case 275: Write((GroupMessage.JoinParams)obj, dest); return;
                case 276: Write((GroupMessage.KickParams)obj, dest); return;
                case 277: Write((GroupMessage.LeaveParams)obj, dest); return;
                case 279: Write((GroupMessage.MemberFlagsParams)obj, dest); return;
                case 280: Write((GroupMessage.OfferParams)obj, dest); return;
                case 283: Write((GroupStatus)obj, dest); return;
                case 286: Write((GuildCreate)obj, dest); return;
                case 288: Write((GuildSearch)obj, dest); return;
                case 290: Write((GuildSearchResults)obj, dest); return;
                case 291: Write((GuildSearchResults.Guild)obj, dest); return;
                case 294: Write((HealthChange)obj, dest); return;
                case 296: Write((Hello)obj, dest); return;
                case 298: Write((HurryCrewTraining)obj, dest); return;
                case 300: Write((HurryRespec)obj, dest); return;
                case 302: Write((HurryShop)obj, dest); return;
                case 304: Write((Impulse)obj, dest); return;
                case 306: Write((InAppPurchase)obj, dest); return;
                case 309: Write((InAppPurchaseSucceeded)obj, dest); return;
                case 311: Write((Infamy)obj, dest); return;
                case 313: Write((InputLatency)obj, dest); return;
                case 315: Write((InputUpdate)obj, dest); return;
                case 317: Write((Inventory)obj, dest); return;
                case 319: Write((InventorySizeChanged)obj, dest); return;
                case 321: Write((InviteToGroup)obj, dest); return;
                case 323: Write((Item)obj, dest); return;
                case 325: Write((ItemActivate)obj, dest); return;
                case 327: Write((Join)obj, dest); return;
                case 329: Write((JoinGroup)obj, dest); return;
                case 331: Write((JoinMatchmaking)obj, dest); return;
                case 333: Write((KickFromGroup)obj, dest); return;
                case 335: Write((LargePacket)obj, dest); return;
                case 337: Write((Leaderboard)obj, dest); return;
                case 338: Write((Leaderboard.Entry)obj, dest); return;
                case 341: Write((Leave)obj, dest); return;
                case 343: Write((LeaveGroup)obj, dest); return;
                case 345: Write((LeaveMatch)obj, dest); return;
                case 347: Write((Line3)obj, dest); return;
                case 348: Write((LoadMap)obj, dest); return;
                case 350: Write((LocalChat)obj, dest); return;
                case 353: Write((MapReady)obj, dest); return;
                case 356: Write((MapTravel)obj, dest); return;
                case 358: Write((MatchmakingCanceled)obj, dest); return;
                case 360: Write((MatchmakingStats)obj, dest); return;
                case 362: Write((MemberInfo)obj, dest); return;
                case 363: Write((MessageBundle)obj, dest); return;
                case 365: Write((MoveItem)obj, dest); return;
                case 367: Write((NewBoat)obj, dest); return;
                case 369: Write((NewBuff)obj, dest); return;
                case 371: Write((NewObject)obj, dest); return;
                case 373: Write((NewRope)obj, dest); return;
                case 375: Write((NewRope.Params)obj, dest); return;
                case 376: Write((OBB3)obj, dest); return;
                case 377: Write((OpenItem)obj, dest); return;
                case 379: Write((OpenLeaderboard)obj, dest); return;
                case 381: Write((OpenResult)obj, dest); return;
                case 383: Write((OutOfSync)obj, dest); return;
                case 385: Write((PhysUpdate)obj, dest); return;
                case 387: Write((PickTalent)obj, dest); return;
                case 389: Write((PlayerProfile)obj, dest); return;
                case 390: Write((PlayerProfile.Achievement)obj, dest); return;
                case 392: Write((PlayerProfileGetFailed)obj, dest); return;
                case 394: Write((Projectile)obj, dest); return;
                case 396: Write((ProjectileCreate)obj, dest); return;
                case 398: Write((ProjectileDestroy)obj, dest); return;
                case 402: Write((Quaternion)obj, dest); return;
                case 403: Write((Quit)obj, dest); return;
                case 405: Write((Ray)obj, dest); return;
                case 407: Write((RayResult)obj, dest); return;
                case 410: Write((RefuseInviteOrRetractJoinRequest)obj, dest); return;
                case 413: Write((RemoveBoat)obj, dest); return;
                case 415: Write((RemoveFriend)obj, dest); return;
                case 417: Write((RemoveInventory)obj, dest); return;
                case 419: Write((RemoveObject)obj, dest); return;
                case 421: Write((Resource)obj, dest); return;
                case 422: Write((Resources)obj, dest); return;
                case 424: Write((RespecTalents)obj, dest); return;
                case 426: Write((RopeDestroyed)obj, dest); return;
                case 428: Write((SalvagePerk)obj, dest); return;
                case 430: Write((SalvageResult)obj, dest); return;
                case 432: Write((ScheduleServerMaintenance)obj, dest); return;
                case 434: Write((SelectedWeapon)obj, dest); return;
                case 436: Write((Self)obj, dest); return;
                case 438: Write((SellItem)obj, dest); return;
                case 440: Write((SequenceUpdate)obj, dest); return;
                case 442: Write((ServerMaintenance)obj, dest); return;
                case 445: Write((SessionEnded)obj, dest); return;
                case 448: Write((SetGroupMemberFlags)obj, dest); return;
                case 450: Write((SetGuildProperties)obj, dest); return;
                case 452: Write((SetName)obj, dest); return;
                case 454: Write((SetNameResult)obj, dest); return;
                case 456: Write((SetOpenDatabaseConnections)obj, dest); return;
                case 458: Write((ShareItem)obj, dest); return;
                case 460: Write((ShipDeath)obj, dest); return;
                case 462: Write((ShipPhysUpdate)obj, dest); return;
                case 465: Write((ShipStatsData)obj, dest); return;
                case 467: Write((Shop)obj, dest); return;
                case 469: Write((ShopItem)obj, dest); return;
                case 471: Write((ShopSeen)obj, dest); return;
                case 473: Write((ShowMap)obj, dest); return;
                case 475: Write((SimulationMode)obj, dest); return;
                case 478: Write((SkillData)obj, dest); return;
                case 480: Write((SkillEffect)obj, dest); return;
                case 481: Write((SlotPerk)obj, dest); return;
                case 483: Write((SlotResult)obj, dest); return;
                case 485: Write((Stun)obj, dest); return;
                case 487: Write((SwapItems)obj, dest); return;
                case 489: Write((SyncPhys)obj, dest); return;
                case 491: Write((TalentsRespeccing)obj, dest); return;
                case 493: Write((TimeSync)obj, dest); return;
                case 495: Write((TrainCrew)obj, dest); return;
                case 497: Write((UpdateFriends)obj, dest); return;
                case 499: Write((UpdateInventory)obj, dest); return;
                case 501: Write((UpgradeShip)obj, dest); return;
                case 503: Write((UserNameAvailability)obj, dest); return;
                case 505: Write((Vector2)obj, dest); return;
                case 506: Write((Vector3)obj, dest); return;
                case 507: Write((VisibilityGained)obj, dest); return;
                case 509: Write((VisibilityLost)obj, dest); return;
                // ThrowUnexpectedType names obj's runtime type in the exception and does not
                // return; the return after it is there because C# does not allow a case to fall
                // through.
                default: ThrowUnexpectedType(obj.GetType()); return;
            }
        }

        /// <summary>
        /// Reads one message under key. obj is the object to merge into, or null for a fresh one.
        /// The value returned is what Read returned, which for a reference type is obj itself when
        /// obj was non-null, so callers have to take the return value rather than rely on obj.
        /// </summary>
        protected override object Deserialize(int key, object obj, ProtoReader source)
        {
            // The case list matches Serialize key for key; a type that could be written but not
            // read would show up only as ThrowUnexpectedType on the receiving side.
            switch (key)
            {
                case 18: return Read((Ocean.Data.Group.Properties)obj, source);
                case 50: return Read((AABB3)obj, source);
                case 51: return Read((Achievement)obj, source);
                case 52: return Read((AchievementData)obj, source);
                case 54: return Read((AchievementProgress)obj, source);
                case 56: return Read((AchievementUnlocked)obj, source);
                case 58: return Read((Ack)obj, source);
                case 60: return Read((AckSyncPhys)obj, source);
                case 62: return Read((ActiveShip)obj, source);
                case 64: return Read((ActiveShipChanged)obj, source);
                case 66: return Read((ActiveWeaponChanged)obj, source);
                case 68: return Read((AdBonusResult)obj, source);
                case 70: return Read((AddFriend)obj, source);
                case 72: return Read((AddInventory)obj, source);
                case 74: return Read((AdWatched)obj, source);
                case 76: return Read((ArenaInfo)obj, source);
                case 77: return Read((ArenaInfo.Player)obj, source);
                case 78: return Read((ArenaInfo.Team)obj, source);
                case 79: return Read((ArenaResult)obj, source);
                case 81: return Read((ArenaResult.Player)obj, source);
                case 82: return Read((ArenaResult.Resource)obj, source);
                case 84: return Read((ArenaResult.Team)obj, source);
                case 85: return Read((ArenaState)obj, source);
                case 88: return Read((BuffDurationChanged)obj, source);
                case 90: return Read((BuffEnded)obj, source);
                case 92: return Read((BundledMessage)obj, source);
                case 93: return Read((BuyInventorySlots)obj, source);
                case 95: return Read((BuyInventorySlotsResult)obj, source);
                case 97: return Read((BuyItem)obj, source);
                case 99: return Read((BuyItem.Purchase)obj, source);
                case 100: return Read((BuyResult)obj, source);
                case 102: return Read((BuyShip)obj, source);
                case 104: return Read((CancelGuildInvite)obj, source);
                case 106: return Read((CancelMatchmaking)obj, source);
                case 108: return Read((CaptainLevel)obj, source);
                case 110: return Read((CaptainLevelUp)obj, source);
                case 112: return Read((CaptureScore)obj, source);
                case 113: return Read((CaptureState)obj, source);
                case 115: return Read((ChangeServer)obj, source);
                case 121: return Read((Chat)obj, source);
                case 123: return Read((CheckAchievement)obj, source);
                case 125: return Read((CheckUserNameAvailability)obj, source);
                case 127: return Read((Claim)obj, source);
                // A null obj is turned into default(Claim.Opcode) before the cast: if Claim.Opcode
                // is a value type, casting null to it would throw NullReferenceException during
                // unboxing. Keys 130, 132, 134, 136, 137 and 139 carry the same guard, and the
                // Read result comes back boxed as object.
                case 128: return Read(obj == null ? default(Claim.Opcode) : (Claim.Opcode)obj, source);
                case 129: return Read((ClaimAchievementReward)obj, source);
                case 130: return Read(obj == null ? default(ClaimAchievementReward.Opcode) : (ClaimAchievementReward.Opcode)obj, source);
                case 131: return Read((ClaimOfferFailed)obj, source);
                case 132: return Read(obj == null ? default(ClaimOfferFailed.Opcode) : (ClaimOfferFailed.Opcode)obj, source);
                case 133: return Read((ClearSkills)obj, source);
                case 134: return Read(obj == null ? default(ClearSkills.Opcode) : (ClearSkills.Opcode)obj, source);
                case 135: return Read((CombatState)obj, source);
                case 136: return Read(obj == null ? default(CombatState.Opcode) : (CombatState.Opcode)obj, source);
                // For Constants too the result is what Read returns: if Constants is a value type,
                // the cast copies obj out of its box, so changes made by Read never reach obj
                // itself.
                case 137: return Read(obj == null ? default(Constants) : (Constants)obj, source);
                case 138: return Read((Crew)obj, source);
                case 139: return Read(obj == null ? default(Crew.Opcode) : (Crew.Opcode)obj, source);
                case 140: return Read((CrewMember)obj, source);
                case 141: return Read((CrewTraining)obj, source);
                case 143: return Read((DatabaseInfo)obj, source);
                case 145: return Read((DebugAddAchievementProgress)obj, source);
                case 147: return Read((DebugAdInfo)obj, source);
                case 149: return Read((DebugAdjustServerTimeOffset)obj, source);
                case 151: return Read((DebugAdPlacement)obj, source);
                case 153: return Read((DebugAdShow)obj, source);
                case 155: return Read((DebugAllItems)obj, source);
                case 157: return Read((DebugAnalyticsEvent)obj, source);
                case 159: return Read((DebugAssert)obj, source);
                case 161: return Read((DebugBulletTrajectory)obj, source);
                case 163: return Read((DebugChangeConfig)obj, source);
                case 165: return Read((DebugChangeDefaultLevel)obj, source);
                case 167: return Read((DebugChangeInfamy)obj, source);
                case 169: return Read((DebugChangeTeamSize)obj, source);
                case 171: return Read((DebugCheatItems)obj, source);
                case 173: return Read((DebugCheatPerks)obj, source);
                case 175: return Read((DebugCheatShip)obj, source);
                case 177: return Read((DebugClearInventory)obj, source);
                case 179: return Read((DebugDisableTimeout)obj, source);
                case 181: return Read((DebugDoUpgrade)obj, source);
                case 183: return Read((DebugDropBuoy)obj, source);
                case 185: return Read((DebugDumpItems)obj, source);
                case 187: return Read((DebugForceStartMatches)obj, source);
                case 189: return Read((DebugKill)obj, source);
                case 191: return Read((DebugKillServer)obj, source);
                case 193: return Read((DebugLargePacket)obj, source);
                case 195: return Read((DebugLines)obj, source);
                case 197: return Read((DebugMaxCrew)obj, source);
                case 199: return Read((DebugMessage)obj, source);
                case 201: return Read((DebugOBBs)obj, source);
                case 203: return Read((DebugPing)obj, source);
                case 205: return Read((DebugPong)obj, source);
                case 207: return Read((DebugServerTimeOffset)obj, source);
                case 209: return Read((DebugSetInventory)obj, source);
                case 211: return Read((DebugSetName)obj, source);
                case 213: return Read((DebugSetShipCollision)obj, source);
                case 215: return Read((DebugSetTalents)obj, source);
                case 217: return Read((DebugSnap)obj, source);
                case 219: return Read((DebugTeleport)obj, source);
                case 221: return Read((DebugTestUsername)obj, source);
                case 223: return Read((DebugUpgrade)obj, source);
                case 225: return Read((DebugVecs)obj, source);
                case 227: return Read((DebugView)obj, source);
                case 229: return Read((DebugWaterSnapshot)obj, source);
                case 231: return Read((DebugWipeAccount)obj, source);
                case 233: return Read((DenyJoinRequest)obj, source);
                case 235: return Read((DownloadMessages)obj, source);
                case 237: return Read((Emote)obj, source);
                case 240: return Read((Evolution)obj, source);
                case 242: return Read((EvolutionResult)obj, source);
                case 244: return Read((FleetCreate)obj, source);
                case 246: return Read((ForceStartMatches)obj, source);
                case 248: return Read((FreeShopSkip)obj, source);
                case 252: return Read((Friends)obj, source);
                case 254: return Read((FuseItems)obj, source);
                case 256: return Read((FuseResult)obj, source);
                case 260: return Read((GetDatabaseInfo)obj, source);
                case 262: return Read((GetGuildInfo)obj, source);
                case 264: return Read((GetPlayerProfile)obj, source);
                case 266: return Read((GroupError)obj, source);
                case 269: return Read((GroupInfo)obj, source);
                case 271: return Read((GroupMessage)obj, source);
                case 272: return Read((GroupMessage.ChatParams)obj, source);
                case 273: return Read((GroupMessage.DenyParams)obj, source);
                case 274: return Read((GroupMessage.InviteParams)obj, source);
                case 275: return Read((GroupMessage.JoinParams)obj, source);
                case 276: return Read((GroupMessage.KickParams)obj, source);
                case 277: return Read((GroupMessage.LeaveParams)obj, source);
                case 279: return Read((GroupMessage.MemberFlagsParams)obj, source);
                case 280: return Read((GroupMessage.OfferParams)obj, source);
                case 283: return Read((GroupStatus)obj, source);
                case 286: return Read((GuildCreate)obj, source);
                case 288: return Read((GuildSearch)obj, source);
                case 290: return Read((GuildSearchResults)obj, source);
                case 291: return Read((GuildSearchResults.Guild)obj, source);
                case 294: return Read((HealthChange)obj, source);
                case 296: return Read((Hello)obj, source);
                case 298: return Read((HurryCrewTraining)obj, source);
                case 300: return Read((HurryRespec)obj, source);
                case 302: return Read((HurryShop)obj, source);
                case 304: return Read((Impulse)obj, source);
                case 306: return Read((InAppPurchase)obj, source);
                case 309: return Read((InAppPurchaseSucceeded)obj, source);
                case 311: return Read((Infamy)obj, source);
                case 313: return Read((InputLatency)obj, source);
                case 315: return Read((InputUpdate)obj, source);
                case 317: return Read((Inventory)obj, source);
                case 319: return Read((InventorySizeChanged)obj, source);
                case 321: return Read((InviteToGroup)obj, source);
                case 323: return Read((Item)obj, source);
                case 325: return Read((ItemActivate)obj, source);
                case 327: return Read((Join)obj, source);
                case 329: return Read((JoinGroup)obj, source);
                case 331: return Read((JoinMatchmaking)obj, source);
                case 333: return Read((KickFromGroup)obj, source);
                case 335: return Read((LargePacket)obj, source);
                case 337: return Read((Leaderboard)obj, source);
                case 338: return Read((Leaderboard.Entry)obj, source);
                case 341: return Read((Leave)obj, source);
                case 343: return Read((LeaveGroup)obj, source);
                case 345: return Read((LeaveMatch)obj, source);
                case 347: return Read((Line3)obj, source);
                case 348: return Read((LoadMap)obj, source);
                case 350: return Read((LocalChat)obj, source);
                case 353: return Read((MapReady)obj, source);
                case 356: return Read((MapTravel)obj, source);
                case 358: return Read((MatchmakingCanceled)obj, source);
                case 360: return Read((MatchmakingStats)obj, source);
                case 362: return Read((MemberInfo)obj, source);
                case 363: return Read((MessageBundle)obj, source);
                case 365: return Read((MoveItem)obj, source);
                case 367: return Read((NewBoat)obj, source);
                case 369: return Read((NewBuff)obj, source);
                case 371: return Read((NewObject)obj, source);
                case 373: return Read((NewRope)obj, source);
                case 375: return Read((NewRope.Params)obj, source);
                case 376: return Read((OBB3)obj, source);
                case 377: return Read((OpenItem)obj, source);
                case 379: return Read((OpenLeaderboard)obj, source);
                case 381: return Read((OpenResult)obj, source);
                case 383: return Read((OutOfSync)obj, source);
                case 385: return Read((PhysUpdate)obj, source);
                case 387: return Read((PickTalent)obj, source);
                case 389: return Read((PlayerProfile)obj, source);
                case 390: return Read((PlayerProfile.Achievement)obj, source);
                case 392: return Read((PlayerProfileGetFailed)obj, source);
                case 394: return Read((Projectile)obj, source);
                case 396: return Read((ProjectileCreate)obj, source);
                case 398: return Read((ProjectileDestroy)obj, source);
                case 402: return Read((Quaternion)obj, source);
                case 403: return Read((Quit)obj, source);
                case 405: return Read((Ray)obj, source);
                case 407: return Read((RayResult)obj, source);
                case 410: return Read((RefuseInviteOrRetractJoinRequest)obj, source);
                case 413: return Read((RemoveBoat)obj, source);
                case 415: return Read((RemoveFriend)obj, source);
                case 417: return Read((RemoveInventory)obj, source);
                case 419: return Read((RemoveObject)obj, source);
                case 421: return Read((Resource)obj, source);
                case 422: return Read((Resources)obj, source);
                case 424: return Read((RespecTalents)obj, source);
                case 426: return Read((RopeDestroyed)obj, source);
                case 428: return Read((SalvagePerk)obj, source);
                case 430: return Read((SalvageResult)obj, source);
                case 432: return Read((ScheduleServerMaintenance)obj, source);
                case 434: return Read((SelectedWeapon)obj, source);
                case 436: return Read((Self)obj, source);
                case 438: return Read((SellItem)obj, source);
                case 440: return Read((SequenceUpdate)obj, source);
                case 442: return Read((ServerMaintenance)obj, source);
                case 445: return Read((SessionEnded)obj, source);
                case 448: return Read((SetGroupMemberFlags)obj, source);
                case 450: return Read((SetGuildProperties)obj, source);
                case 452: return Read((SetName)obj, source);
                case 454: return Read((SetNameResult)obj, source);
                case 456: return Read((SetOpenDatabaseConnections)obj, source);
                case 458: return Read((ShareItem)obj, source);
                case 460: return Read((ShipDeath)obj, source);
                case 462: return Read((ShipPhysUpdate)obj, source);
                case 465: return Read((ShipStatsData)obj, source);
                case 467: return Read((Shop)obj, source);
                case 469: return Read((ShopItem)obj, source);
                case 471: return Read((ShopSeen)obj, source);
                case 473: return Read((ShowMap)obj, source);
                case 475: return Read((SimulationMode)obj, source);
                case 478: return Read((SkillData)obj, source);
                case 480: return Read((SkillEffect)obj, source);
                case 481: return Read((SlotPerk)obj, source);
                case 483: return Read((SlotResult)obj, source);
                case 485: return Read((Stun)obj, source);
                case 487: return Read((SwapItems)obj, source);
                case 489: return Read((SyncPhys)obj, source);
                case 491: return Read((TalentsRespeccing)obj, source);
                case 493: return Read((TimeSync)obj, source);
                case 495: return Read((TrainCrew)obj, source);
                case 497: return Read((UpdateFriends)obj, source);
                case 499: return Read((UpdateInventory)obj, source);
                case 501: return Read((UpgradeShip)obj, source);
                case 503: return Read((UserNameAvailability)obj, source);
                case 505: return Read((Vector2)obj, source);
                case 506: return Read((Vector3)obj, source);
                case 507: return Read((VisibilityGained)obj, source);
                case 509: return Read((VisibilityLost)obj, source);
                // obj can be null here on a fresh read, so typeof(object) is named in the
                // exception rather than calling GetType on nothing. The return null is
                // unreachable, because ThrowUnexpectedType throws.
                default: ThrowUnexpectedType(obj == null ? typeof(object) : obj.GetType()); return null;
            }
        }

        /// <summary>
        /// Flag enums skip the IsDefined test, because a combination such as 1 | 4 = 5 is legal
        /// there even though no member has that value. For any other enum, say one with members 0
        /// to 3, a value of 7 throws before the header goes out, so no half-written field is left
        /// in the stream.
        /// </summary>
        private static void WriteEnum<T>(int field, T value, ProtoWriter dest) where T : struct, System.Enum
        {
            // An enum goes out as the varint of its number; a number the enum doesn't define throws.
            if (!typeof(T).IsDefined(typeof(System.FlagsAttribute), false) && !System.Enum.IsDefined(typeof(T), value)) ProtoWriter.ThrowEnumException(dest, value);
            // The header is always Variant, whatever the enum's underlying type, matching the
            // ReadInt32 in ReadEnum.
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
            // Convert.ToInt32 unboxes the enum to its number. A negative member is written as a
            // sign-extended varint of ten bytes.
            ProtoWriter.WriteInt32(System.Convert.ToInt32(value), dest);
        }
        /// <summary>
        /// Reverses WriteEnum: the number is read as int32, checked against the members unless T
        /// has FlagsAttribute, and turned into T by Enum.ToObject. An undefined 9 in a non-flags
        /// enum makes ThrowEnumException abort the whole read, not just this field.
        /// </summary>
        private static T ReadEnum<T>(ProtoReader source) where T : struct, System.Enum
        {
            int val = source.ReadInt32();
            if (!typeof(T).IsDefined(typeof(System.FlagsAttribute), false) && !System.Enum.IsDefined(typeof(T), val)) source.ThrowEnumException(typeof(T), val);
            return (T)System.Enum.ToObject(typeof(T), val);
        }
        /// <summary>
        /// Each Put writes a field header whose wire type follows from the C# type, then the value.
        /// For a uint, Put(1, 150u) gives 0x08 0x96 0x01: tag (1 &lt;&lt; 3) | 0 = 8, then 150 as a
        /// two-byte varint, low seven bits first with the continuation bit set.
        /// </summary>
        private static void Put(int field, uint value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest); ProtoWriter.WriteUInt32(value, dest); }
        /// <summary>
        /// No zigzag encoding is used: a negative int is sign-extended to 64 bits, so -1 costs ten
        /// bytes after the header while 1 costs one.
        /// </summary>
        private static void Put(int field, int value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest); ProtoWriter.WriteInt32(value, dest); }
        /// <summary>
        /// Varint length grows by one byte per seven bits of value, up to ten bytes once bit 63 is
        /// set; PutFixed below trades that for a constant eight bytes.
        /// </summary>
        private static void Put(int field, ulong value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest); ProtoWriter.WriteUInt64(value, dest); }
        /// <summary>
        /// A signed 64-bit varint, again without zigzag, so any negative value takes ten bytes;
        /// ReadInt64 on the reading side restores the sign.
        /// </summary>
        private static void Put(int field, long value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest); ProtoWriter.WriteInt64(value, dest); }
        /// <summary>
        /// A float never uses a varint: a Fixed32 header, then four little-endian IEEE bytes, so
        /// Put(5, 1.0f) gives 0x2D 0x00 0x00 0x80 0x3F, five bytes in all.
        /// </summary>
        private static void Put(int field, float value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, dest); ProtoWriter.WriteSingle(value, dest); }
        /// <summary>
        /// A Fixed64 header and eight little-endian IEEE bytes, nine bytes in all for field numbers
        /// up to 15.
        /// </summary>
        private static void Put(int field, double value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Fixed64, dest); ProtoWriter.WriteDouble(value, dest); }
        /// <summary>
        /// One varint byte, 0 or 1, after the header: Put(4, true) gives 0x20 0x01.
        /// </summary>
        private static void Put(int field, bool value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest); ProtoWriter.WriteBoolean(value, dest); }
        /// <summary>
        /// Length-delimited: the header, the UTF-8 byte count as a varint, then the bytes, so "abc"
        /// in field 2 is 0x12 0x03 followed by its three bytes.
        /// </summary>
        private static void Put(int field, string value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.String, dest); ProtoWriter.WriteString(value, dest); }
        /// <summary>
        /// The same length-delimited framing for raw bytes, copied as they are; the Read methods
        /// take them back with ProtoReader.AppendBytes(null, ...), which builds a new array for
        /// each field.
        /// </summary>
        private static void Put(int field, byte[] value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.String, dest); ProtoWriter.WriteBytes(value, dest); }
        // Group addresses go out as eight bytes (DataFormat.FixedSize), as Serializer.ClaimToCrew.cs writes them.
        private static void PutFixed(int field, ulong value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Fixed64, dest); ProtoWriter.WriteUInt64(value, dest); }
        /// <summary>
        /// The 32-bit counterpart: a Fixed32 header and exactly four bytes, whatever the value.
        /// </summary>
        private static void PutFixed(int field, uint value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, dest); ProtoWriter.WriteUInt32(value, dest); }
        // A nested message is a length-delimited sub-item.
        private static void Sub<T>(T value, System.Action<T, ProtoWriter> write, ProtoWriter dest) { SubItemToken token = ProtoWriter.StartSubItem(value, dest); write(value, dest); ProtoWriter.EndSubItem(token, dest); }
        /// <summary>
        /// Called right after ReadFieldHeader met a length-delimited field. StartSubItem reads the
        /// length and limits the reader to it, so the nested Read's loop sees ReadFieldHeader
        /// return 0 at the end of the sub-message instead of running on into the parent's fields;
        /// EndSubItem lifts the limit. The value passed in goes to read, so an existing nested
        /// object is merged into while null makes read build a new one.
        /// </summary>
        private static T Sub<T>(T value, System.Func<T, ProtoReader, T> read, ProtoReader source) { SubItemToken token = ProtoReader.StartSubItem(source); value = read(value, source); ProtoReader.EndSubItem(token, source); return value; }
        /// <summary>
        /// Adds to the list it is given and never replaces it, so several occurrences of the field
        /// accumulate; the list must already exist. read decodes one element, and packed is the
        /// wire type an element has inside a packed block: Variant for the integer and enum lists
        /// here, Fixed32 for the float lists.
        /// </summary>
        private static void ReadRepeated<T>(ProtoReader source, System.Collections.Generic.List<T> list, System.Func<ProtoReader, T> read, WireType packed)
        {
            // Scalars are accepted unpacked (a header per value) and packed (one length-delimited block).
            if (source.WireType == WireType.String && packed != WireType.String)
            {
                // Packed form: one length prefix covers all the elements. HasSubValue returns true
                // while bytes remain before that limit and sets the reader's wire type to packed
                // so read decodes the next element. Field 4 holding 1, 2 and 3 arrives as 0x22
                // 0x03 0x01 0x02 0x03 and adds three entries.
                SubItemToken token = ProtoReader.StartSubItem(source);
                while (ProtoReader.HasSubValue(packed, source)) list.Add(read(source));
                // Ending the sub-item requires the reader to stand exactly at the block's end and
                // restores the outer limit, so a block cut short fails here instead of leaking
                // into the next field.
                ProtoReader.EndSubItem(token, source);
                return;
            }
            // Unpacked form: the header just read already belongs to one element, so one value is
            // read before TryReadFieldHeader looks ahead. It consumes the next header only if the
            // field number matches, leaving any other for the caller's loop; 0x20 0x01 0x20 0x02
            // on field 4 adds 1 and then 2 in one call.
            int field = source.FieldNumber;
            do list.Add(read(source)); while (source.TryReadFieldHeader(field));
        }
        /// <summary>
        /// Properties fields are guarded by their Specified flags rather than by null tests, so an
        /// unset name, tag or description is left out of the bytes instead of being sent as an
        /// empty string, and an unset flags writes no field at all.
        /// </summary>
        private static void Write(Ocean.Data.Group.Properties value, ProtoWriter source)
        {
            // Only the exact type is accepted: a subclass's extra members have no field numbers
            // here and would be dropped silently, so ThrowUnexpectedSubtype stops the write
            // instead. Every Write below opens with this same test.
            if (value.GetType() != typeof(Ocean.Data.Group.Properties)) ThrowUnexpectedSubtype(typeof(Ocean.Data.Group.Properties), value.GetType());
            if (value.nameSpecified) { Put(1, value.name, source); }
            if (value.tagSpecified) { Put(2, value.tag, source); }
            if (value.descriptionSpecified) { Put(3, value.description, source); }
            // WriteEnum decides from GroupFlags' own attributes whether a value with no named
            // member may be written.
            if (value.flagsSpecified) { WriteEnum(4, value.flags, source); }
            // Writes back the fields Read kept as extension data, after the known ones, so field
            // numbers this model does not know survive a read-then-write round trip. Every Write
            // below ends this way.
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Builds a new Properties only when none is passed in; given one, it overwrites just the
        /// fields present in the input and leaves the rest, which is how Sub merges a repeated
        /// occurrence into an existing object.
        /// </summary>
        private static Ocean.Data.Group.Properties Read(Ocean.Data.Group.Properties instance, ProtoReader source)
        {
            // NoteObject hands the new object to the reader's object tracking before any of its
            // fields are read.
            if (instance == null) { instance = new Ocean.Data.Group.Properties(); ProtoReader.NoteObject(instance, source); }
            int num;
            // ReadFieldHeader returns 0 at the end of the input or of the enclosing sub-item,
            // which ends the loop; a field seen twice is simply assigned twice and the later value
            // wins. Every Read below loops the same way.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.name = source.ReadString(); break;
                    case 2: instance.tag = source.ReadString(); break;
                    case 3: instance.description = source.ReadString(); break;
                    case 4: instance.flags = ReadEnum<Ocean.Data.Group.GroupFlags>(source); break;
                    // A field number with no case, here anything above 4, is stored as extension
                    // data on the instance rather than skipped, which is what lets Write replay it
                    // later.
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Both members are nested messages, each written only when non-null and each framed by a
        /// String header and a Sub block; a null extent just leaves field 2 out.
        /// </summary>
        private static void Write(AABB3 value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AABB3)) ThrowUnexpectedSubtype(typeof(AABB3), value.GetType());
            if (value.centre != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(value.centre, Write, source); }
            if (value.extent != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(value.extent, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// If field 1 appears twice, the second merges into the centre read first, because Sub is
        /// given instance.centre rather than null; a field 2 never touches centre.
        /// </summary>
        private static AABB3 Read(AABB3 instance, ProtoReader source)
        {
            if (instance == null) { instance = new AABB3(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.centre = Sub(instance.centre, Read, source); break;
                    case 2: instance.extent = Sub(instance.extent, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No field here is optional: id, achieved_tier, rewards_claimed and progress go out even
        /// when zero, so a receiver always finds all four field numbers.
        /// </summary>
        private static void Write(Achievement value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Achievement)) ThrowUnexpectedSubtype(typeof(Achievement), value.GetType());
            Put(1, value.id, source);
            Put(2, value.achieved_tier, source);
            Put(3, value.rewards_claimed, source);
            Put(4, value.progress, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// progress takes the 64-bit ReadUInt64, so counts beyond 4294967295 survive; the other
        /// three are read as 32-bit.
        /// </summary>
        private static Achievement Read(Achievement instance, ProtoReader source)
        {
            if (instance == null) { instance = new Achievement(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.achieved_tier = source.ReadUInt32(); break;
                    case 3: instance.rewards_claimed = source.ReadUInt32(); break;
                    case 4: instance.progress = source.ReadUInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Each achievement becomes its own field-1 record with its own length prefix, and a null
        /// list writes the same zero bytes as an empty one.
        /// </summary>
        private static void Write(AchievementData value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AchievementData)) ThrowUnexpectedSubtype(typeof(AchievementData), value.GetType());
            if (value.achievements != null) foreach (var v in value.achievements) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Records append to achievements, so entries already in a passed-in instance are kept and
        /// the new ones follow them.
        /// </summary>
        private static AchievementData Read(AchievementData instance, ProtoReader source)
        {
            if (instance == null) { instance = new AchievementData(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // The do-while first reads the element whose header the outer loop just took,
                    // then keeps taking adjacent field-1 records. Each starts from null so no two
                    // list entries share an object, and achievements must already be a list
                    // because Add is called on it directly.
                    case 1: do instance.achievements.Add(Sub((Achievement)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// achievement_id and progress go out even when zero; Read takes progress as 64-bit, the
        /// same width as Achievement.progress.
        /// </summary>
        private static void Write(AchievementProgress value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AchievementProgress)) ThrowUnexpectedSubtype(typeof(AchievementProgress), value.GetType());
            Put(1, value.achievement_id, source);
            Put(2, value.progress, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// An empty input still returns a new AchievementProgress, with both fields as its
        /// constructor left them.
        /// </summary>
        private static AchievementProgress Read(AchievementProgress instance, ProtoReader source)
        {
            if (instance == null) { instance = new AchievementProgress(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.achievement_id = source.ReadUInt32(); break;
                    case 2: instance.progress = source.ReadUInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id and tier both go out unconditionally, so even tier 0 is present on the wire.
        /// </summary>
        private static void Write(AchievementUnlocked value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AchievementUnlocked)) ThrowUnexpectedSubtype(typeof(AchievementUnlocked), value.GetType());
            Put(1, value.id, source);
            Put(2, value.tier, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static AchievementUnlocked Read(AchievementUnlocked instance, ProtoReader source)
        {
            if (instance == null) { instance = new AchievementUnlocked(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.tier = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Ack has no known fields: a new instance encodes to zero bytes, and only extension data
        /// kept from an earlier read can make it longer.
        /// </summary>
        private static void Write(Ack value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Ack)) ThrowUnexpectedSubtype(typeof(Ack), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// With default as the only case, every field in the input is kept as extension data; an
        /// empty input still yields a non-null Ack.
        /// </summary>
        private static Ack Read(Ack instance, ProtoReader source)
        {
            if (instance == null) { instance = new Ack(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// frame is written unconditionally, so frame 0 still produces a field.
        /// </summary>
        private static void Write(AckSyncPhys value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AckSyncPhys)) ThrowUnexpectedSubtype(typeof(AckSyncPhys), value.GetType());
            Put(1, value.frame, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static AckSyncPhys Read(AckSyncPhys instance, ProtoReader source)
        {
            if (instance == null) { instance = new AckSyncPhys(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.frame = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// index is read with ReadInt32, a signed read, so a negative index round-trips, at ten
        /// bytes on the wire.
        /// </summary>
        private static void Write(ActiveShip value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ActiveShip)) ThrowUnexpectedSubtype(typeof(ActiveShip), value.GetType());
            Put(1, value.index, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ActiveShip Read(ActiveShip instance, ProtoReader source)
        {
            if (instance == null) { instance = new ActiveShip(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.index = source.ReadInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// weapon_item_id is the only optional field and depends on weapon_item_idSpecified; player
        /// and ship_item_id are sent even when zero.
        /// </summary>
        private static void Write(ActiveShipChanged value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ActiveShipChanged)) ThrowUnexpectedSubtype(typeof(ActiveShipChanged), value.GetType());
            Put(1, value.player, source);
            Put(2, value.ship_item_id, source);
            if (value.weapon_item_idSpecified) { Put(3, value.weapon_item_id, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// An input without field 3 leaves weapon_item_id as the instance already had it, so a
        /// merged read keeps the earlier weapon.
        /// </summary>
        private static ActiveShipChanged Read(ActiveShipChanged instance, ProtoReader source)
        {
            if (instance == null) { instance = new ActiveShipChanged(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.player = source.ReadUInt32(); break;
                    case 2: instance.ship_item_id = source.ReadUInt32(); break;
                    case 3: instance.weapon_item_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Both ids are written unconditionally; here weapon_item_id has no Specified flag, unlike
        /// in ActiveShipChanged.
        /// </summary>
        private static void Write(ActiveWeaponChanged value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ActiveWeaponChanged)) ThrowUnexpectedSubtype(typeof(ActiveWeaponChanged), value.GetType());
            Put(1, value.player, source);
            Put(2, value.weapon_item_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ActiveWeaponChanged Read(ActiveWeaponChanged instance, ProtoReader source)
        {
            if (instance == null) { instance = new ActiveWeaponChanged(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.player = source.ReadUInt32(); break;
                    case 2: instance.weapon_item_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; a fresh AdBonusResult writes zero bytes.
        /// </summary>
        private static void Write(AdBonusResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AdBonusResult)) ThrowUnexpectedSubtype(typeof(AdBonusResult), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Any incoming field is kept as extension data and none is interpreted.
        /// </summary>
        private static AdBonusResult Read(AdBonusResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new AdBonusResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Consists of the type check and the replay of kept extension data, nothing more.
        /// </summary>
        private static void Write(AddFriend value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AddFriend)) ThrowUnexpectedSubtype(typeof(AddFriend), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Same shape as Read(Ack): unknown fields only.
        /// </summary>
        private static AddFriend Read(AddFriend instance, ProtoReader source)
        {
            if (instance == null) { instance = new AddFriend(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// One field-1 record per item, each length-prefixed, written in list order.
        /// </summary>
        private static void Write(AddInventory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AddInventory)) ThrowUnexpectedSubtype(typeof(AddInventory), value.GetType());
            if (value.items != null) foreach (var v in value.items) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static AddInventory Read(AddInventory instance, ProtoReader source)
        {
            if (instance == null) { instance = new AddInventory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Items are appended as they arrive, so list order matches wire order;
                    // instance.items must be non-null.
                    case 1: do instance.items.Add(Sub((Item)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Zero bytes for a new instance.
        /// </summary>
        private static void Write(AdWatched value, ProtoWriter source)
        {
            if (value.GetType() != typeof(AdWatched)) ThrowUnexpectedSubtype(typeof(AdWatched), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static AdWatched Read(AdWatched instance, ProtoReader source)
        {
            if (instance == null) { instance = new AdWatched(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Teams go out as consecutive field-1 records, each nesting its own player list through
        /// Write(ArenaInfo.Team), two levels of length prefixes deep.
        /// </summary>
        private static void Write(ArenaInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaInfo)) ThrowUnexpectedSubtype(typeof(ArenaInfo), value.GetType());
            if (value.teams != null) foreach (var v in value.teams) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ArenaInfo Read(ArenaInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Each team record is read by Read(ArenaInfo.Team), which recurses into the
                    // players, with Sub bounding every level by its own length.
                    case 1: do instance.teams.Add(Sub((ArenaInfo.Team)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// user_id, ship and captain_level are always written; the three strings are skipped when
        /// null, so a player with no guild has no field 4.
        /// </summary>
        private static void Write(ArenaInfo.Player value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaInfo.Player)) ThrowUnexpectedSubtype(typeof(ArenaInfo.Player), value.GetType());
            Put(1, value.user_id, source);
            if (value.name != null) { Put(2, value.name, source); }
            Put(3, value.ship, source);
            if (value.guild != null) { Put(4, value.guild, source); }
            Put(5, value.captain_level, source);
            if (value.country != null) { Put(6, value.country, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// A missing string field leaves that member as it was, which on a fresh instance is what
        /// the constructor set.
        /// </summary>
        private static ArenaInfo.Player Read(ArenaInfo.Player instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaInfo.Player(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.user_id = source.ReadUInt32(); break;
                    case 2: instance.name = source.ReadString(); break;
                    case 3: instance.ship = source.ReadUInt32(); break;
                    case 4: instance.guild = source.ReadString(); break;
                    case 5: instance.captain_level = source.ReadUInt32(); break;
                    case 6: instance.country = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Holds only a player list; a team with a null list encodes as an empty message inside its
        /// parent's length prefix.
        /// </summary>
        private static void Write(ArenaInfo.Team value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaInfo.Team)) ThrowUnexpectedSubtype(typeof(ArenaInfo.Team), value.GetType());
            if (value.players != null) foreach (var v in value.players) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ArenaInfo.Team Read(ArenaInfo.Team instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaInfo.Team(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Players are read until a header other than field 1, or the end of the team
                    // record, stops TryReadFieldHeader.
                    case 1: do instance.players.Add(Sub((ArenaInfo.Player)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// result goes through WriteEnum, so an undefined value throws before anything is written
        /// unless ArenaResult.Result carries FlagsAttribute. The lists follow in field order 2, 3,
        /// 4; resources and bonus_resources share an element type and are kept apart only by field
        /// number.
        /// </summary>
        private static void Write(ArenaResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaResult)) ThrowUnexpectedSubtype(typeof(ArenaResult), value.GetType());
            WriteEnum(1, value.result, source);
            if (value.resources != null) foreach (var v in value.resources) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(v, Write, source); }
            if (value.bonus_resources != null) foreach (var v in value.bonus_resources) { ProtoWriter.WriteFieldHeader(3, WireType.String, source); Sub(v, Write, source); }
            if (value.teams != null) foreach (var v in value.teams) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Records on fields 2 and 3 both decode through Read(ArenaResult.Resource) but land in
        /// different lists, so the field numbers here have to stay in step with Write.
        /// </summary>
        private static ArenaResult Read(ArenaResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // An undefined result number throws inside ReadEnum and ends the whole read.
                    case 1: instance.result = ReadEnum<ArenaResult.Result>(source); break;
                    case 2: do instance.resources.Add(Sub((ArenaResult.Resource)null, Read, source)); while (source.TryReadFieldHeader(2)); break;
                    case 3: do instance.bonus_resources.Add(Sub((ArenaResult.Resource)null, Read, source)); while (source.TryReadFieldHeader(3)); break;
                    case 4: do instance.teams.Add(Sub((ArenaResult.Team)null, Read, source)); while (source.TryReadFieldHeader(4)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Seven fields, all written even when zero.
        /// </summary>
        private static void Write(ArenaResult.Player value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaResult.Player)) ThrowUnexpectedSubtype(typeof(ArenaResult.Player), value.GetType());
            Put(1, value.user_id, source);
            Put(2, value.old_infamy, source);
            Put(3, value.new_infamy, source);
            Put(4, value.damage_done, source);
            Put(5, value.kills, source);
            Put(6, value.tokens, source);
            Put(7, value.health, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ArenaResult.Player Read(ArenaResult.Player instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaResult.Player(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.user_id = source.ReadUInt32(); break;
                    case 2: instance.old_infamy = source.ReadUInt32(); break;
                    case 3: instance.new_infamy = source.ReadUInt32(); break;
                    case 4: instance.damage_done = source.ReadUInt32(); break;
                    case 5: instance.kills = source.ReadUInt32(); break;
                    case 6: instance.tokens = source.ReadUInt32(); break;
                    // health is read as signed, so a negative health survives; the other six are
                    // unsigned.
                    case 7: instance.health = source.ReadInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id and diff always go out; Read takes diff as signed, so a negative diff comes back
        /// intact.
        /// </summary>
        private static void Write(ArenaResult.Resource value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaResult.Resource)) ThrowUnexpectedSubtype(typeof(ArenaResult.Resource), value.GetType());
            Put(1, value.id, source);
            Put(2, value.diff, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ArenaResult.Resource Read(ArenaResult.Resource instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaResult.Resource(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.diff = source.ReadInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Players go out as field-1 records, each a length-prefixed ArenaResult.Player.
        /// </summary>
        private static void Write(ArenaResult.Team value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaResult.Team)) ThrowUnexpectedSubtype(typeof(ArenaResult.Team), value.GetType());
            if (value.players != null) foreach (var v in value.players) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ArenaResult.Team Read(ArenaResult.Team instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaResult.Team(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: do instance.players.Add(Sub((ArenaResult.Player)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// state goes through WriteEnum and end_frame_id through Put, both unconditionally.
        /// </summary>
        private static void Write(ArenaState value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ArenaState)) ThrowUnexpectedSubtype(typeof(ArenaState), value.GetType());
            WriteEnum(1, value.state, source);
            Put(2, value.end_frame_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ArenaState Read(ArenaState instance, ProtoReader source)
        {
            if (instance == null) { instance = new ArenaState(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // ReadEnum rejects a state number that ArenaState.State does not define,
                    // unless that enum carries FlagsAttribute.
                    case 1: instance.state = ReadEnum<ArenaState.State>(source); break;
                    case 2: instance.end_frame_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id and end_time are both written unconditionally.
        /// </summary>
        private static void Write(BuffDurationChanged value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuffDurationChanged)) ThrowUnexpectedSubtype(typeof(BuffDurationChanged), value.GetType());
            Put(1, value.id, source);
            Put(2, value.end_time, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuffDurationChanged Read(BuffDurationChanged instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuffDurationChanged(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.end_time = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// A single field, written even when zero.
        /// </summary>
        private static void Write(BuffEnded value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuffEnded)) ThrowUnexpectedSubtype(typeof(BuffEnded), value.GetType());
            Put(1, value.id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuffEnded Read(BuffEnded instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuffEnded(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// opcode is always written; Data only when non-null, so a null payload and an empty array
        /// differ on the wire, the empty one still sending 0x12 0x00.
        /// </summary>
        private static void Write(BundledMessage value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BundledMessage)) ThrowUnexpectedSubtype(typeof(BundledMessage), value.GetType());
            Put(1, value.opcode, source);
            if (value.Data != null) { Put(2, value.Data, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BundledMessage Read(BundledMessage instance, ProtoReader source)
        {
            if (instance == null) { instance = new BundledMessage(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.opcode = source.ReadUInt32(); break;
                    // AppendBytes with null builds a new array from the field, so a second field 2
                    // replaces Data rather than extending it.
                    case 2: instance.Data = ProtoReader.AppendBytes(null, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(BuyInventorySlots value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuyInventorySlots)) ThrowUnexpectedSubtype(typeof(BuyInventorySlots), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuyInventorySlots Read(BuyInventorySlots instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuyInventorySlots(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// slots is written even when zero.
        /// </summary>
        private static void Write(BuyInventorySlotsResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuyInventorySlotsResult)) ThrowUnexpectedSubtype(typeof(BuyInventorySlotsResult), value.GetType());
            Put(1, value.slots, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuyInventorySlotsResult Read(BuyInventorySlotsResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuyInventorySlotsResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.slots = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// One field-1 record per purchase, in list order.
        /// </summary>
        private static void Write(BuyItem value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuyItem)) ThrowUnexpectedSubtype(typeof(BuyItem), value.GetType());
            if (value.items != null) foreach (var v in value.items) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuyItem Read(BuyItem instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuyItem(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Purchases decode into new BuyItem.Purchase objects appended to items.
                    case 1: do instance.items.Add(Sub((BuyItem.Purchase)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// shop_index and item_index are both unconditional.
        /// </summary>
        private static void Write(BuyItem.Purchase value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuyItem.Purchase)) ThrowUnexpectedSubtype(typeof(BuyItem.Purchase), value.GetType());
            Put(1, value.shop_index, source);
            Put(2, value.item_index, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuyItem.Purchase Read(BuyItem.Purchase instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuyItem.Purchase(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.shop_index = source.ReadUInt32(); break;
                    case 2: instance.item_index = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// transient_id is written unpacked, one header per id: ids 5 and 7 give 0x08 0x05 0x08
        /// 0x07. A null list writes nothing.
        /// </summary>
        private static void Write(BuyResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuyResult)) ThrowUnexpectedSubtype(typeof(BuyResult), value.GetType());
            if (value.transient_id != null) foreach (var v in value.transient_id) { Put(1, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuyResult Read(BuyResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuyResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // ReadRepeated takes the ids in either form, so a packed sender is understood
                    // although Write never packs.
                    case 1: ReadRepeated(source, instance.transient_id, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// item_id is written even when zero.
        /// </summary>
        private static void Write(BuyShip value, ProtoWriter source)
        {
            if (value.GetType() != typeof(BuyShip)) ThrowUnexpectedSubtype(typeof(BuyShip), value.GetType());
            Put(1, value.item_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static BuyShip Read(BuyShip instance, ProtoReader source)
        {
            if (instance == null) { instance = new BuyShip(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.item_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(CancelGuildInvite value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CancelGuildInvite)) ThrowUnexpectedSubtype(typeof(CancelGuildInvite), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CancelGuildInvite Read(CancelGuildInvite instance, ProtoReader source)
        {
            if (instance == null) { instance = new CancelGuildInvite(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; only extension data is replayed.
        /// </summary>
        private static void Write(CancelMatchmaking value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CancelMatchmaking)) ThrowUnexpectedSubtype(typeof(CancelMatchmaking), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CancelMatchmaking Read(CancelMatchmaking instance, ProtoReader source)
        {
            if (instance == null) { instance = new CancelMatchmaking(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// level is written unconditionally.
        /// </summary>
        private static void Write(CaptainLevel value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CaptainLevel)) ThrowUnexpectedSubtype(typeof(CaptainLevel), value.GetType());
            Put(1, value.level, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CaptainLevel Read(CaptainLevel instance, ProtoReader source)
        {
            if (instance == null) { instance = new CaptainLevel(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.level = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// A single unconditional level field.
        /// </summary>
        private static void Write(CaptainLevelUp value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CaptainLevelUp)) ThrowUnexpectedSubtype(typeof(CaptainLevelUp), value.GetType());
            Put(1, value.level, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CaptainLevelUp Read(CaptainLevelUp instance, ProtoReader source)
        {
            if (instance == null) { instance = new CaptainLevelUp(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.level = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// team_index and score both go out, even a zero score.
        /// </summary>
        private static void Write(CaptureScore value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CaptureScore)) ThrowUnexpectedSubtype(typeof(CaptureScore), value.GetType());
            Put(1, value.team_index, source);
            Put(2, value.score, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CaptureScore Read(CaptureScore instance, ProtoReader source)
        {
            if (instance == null) { instance = new CaptureScore(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.team_index = source.ReadUInt32(); break;
                    case 2: instance.score = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// scores go out as field-1 records of CaptureScore, in list order.
        /// </summary>
        private static void Write(CaptureState value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CaptureState)) ThrowUnexpectedSubtype(typeof(CaptureState), value.GetType());
            if (value.scores != null) foreach (var v in value.scores) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CaptureState Read(CaptureState instance, ProtoReader source)
        {
            if (instance == null) { instance = new CaptureState(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Each score record is a new CaptureScore appended to scores.
                    case 1: do instance.scores.Add(Sub((CaptureScore)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// session_id, server_ip and server_port always go out; the two secrets only when non-null.
        /// server_ip is a varint here, so values from 2^28 up cost five bytes.
        /// </summary>
        private static void Write(ChangeServer value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ChangeServer)) ThrowUnexpectedSubtype(typeof(ChangeServer), value.GetType());
            Put(1, value.session_id, source);
            if (value.client_secret != null) { Put(2, value.client_secret, source); }
            if (value.server_secret != null) { Put(3, value.server_secret, source); }
            Put(4, value.server_ip, source);
            Put(5, value.server_port, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Each secret is a new array from AppendBytes, so a second occurrence of field 2 or 3
        /// replaces the first.
        /// </summary>
        private static ChangeServer Read(ChangeServer instance, ProtoReader source)
        {
            if (instance == null) { instance = new ChangeServer(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.session_id = source.ReadUInt32(); break;
                    case 2: instance.client_secret = ProtoReader.AppendBytes(null, source); break;
                    case 3: instance.server_secret = ProtoReader.AppendBytes(null, source); break;
                    case 4: instance.server_ip = source.ReadUInt32(); break;
                    case 5: instance.server_port = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group goes through PutFixed, eight bytes under a Fixed64 header; message is skipped when
        /// null.
        /// </summary>
        private static void Write(Chat value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Chat)) ThrowUnexpectedSubtype(typeof(Chat), value.GetType());
            PutFixed(1, value.Group, source);
            if (value.message != null) { Put(2, value.message, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Chat Read(Chat instance, ProtoReader source)
        {
            if (instance == null) { instance = new Chat(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // ReadUInt64 decodes by the wire type in the header, so the fixed64 written by
                    // PutFixed comes back intact; a varint field 1 would be accepted too.
                    case 1: instance.Group = source.ReadUInt64(); break;
                    case 2: instance.message = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// achievement_id is written even when zero.
        /// </summary>
        private static void Write(CheckAchievement value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CheckAchievement)) ThrowUnexpectedSubtype(typeof(CheckAchievement), value.GetType());
            Put(1, value.achievement_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CheckAchievement Read(CheckAchievement instance, ProtoReader source)
        {
            if (instance == null) { instance = new CheckAchievement(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.achievement_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// user_name is omitted when null, so a null name and an empty one differ on the wire.
        /// </summary>
        private static void Write(CheckUserNameAvailability value, ProtoWriter source)
        {
            if (value.GetType() != typeof(CheckUserNameAvailability)) ThrowUnexpectedSubtype(typeof(CheckUserNameAvailability), value.GetType());
            if (value.user_name != null) { Put(1, value.user_name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static CheckUserNameAvailability Read(CheckUserNameAvailability instance, ProtoReader source)
        {
            if (instance == null) { instance = new CheckUserNameAvailability(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.user_name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width via PutFixed; messagesequence and item_id go out as ordinary
        /// fields, both unconditionally.
        /// </summary>
        private static void Write(Claim value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Claim)) ThrowUnexpectedSubtype(typeof(Claim), value.GetType());
            PutFixed(1, value.Group, source);
            Put(2, value.messagesequence, source);
            Put(3, value.item_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DatabaseInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DatabaseInfo)) ThrowUnexpectedSubtype(typeof(DatabaseInfo), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DatabaseInfo Read(DatabaseInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new DatabaseInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; a new instance encodes to zero bytes.
        /// </summary>
        private static void Write(DebugAddAchievementProgress value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAddAchievementProgress)) ThrowUnexpectedSubtype(typeof(DebugAddAchievementProgress), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAddAchievementProgress Read(DebugAddAchievementProgress instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAddAchievementProgress(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// name is written only when non-null.
        /// </summary>
        private static void Write(DebugAdInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAdInfo)) ThrowUnexpectedSubtype(typeof(DebugAdInfo), value.GetType());
            if (value.name != null) { Put(1, value.name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAdInfo Read(DebugAdInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAdInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugAdjustServerTimeOffset value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAdjustServerTimeOffset)) ThrowUnexpectedSubtype(typeof(DebugAdjustServerTimeOffset), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAdjustServerTimeOffset Read(DebugAdjustServerTimeOffset instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAdjustServerTimeOffset(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// name is skipped when null.
        /// </summary>
        private static void Write(DebugAdPlacement value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAdPlacement)) ThrowUnexpectedSubtype(typeof(DebugAdPlacement), value.GetType());
            if (value.name != null) { Put(1, value.name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAdPlacement Read(DebugAdPlacement instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAdPlacement(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// name is skipped when null, so the message can be empty.
        /// </summary>
        private static void Write(DebugAdShow value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAdShow)) ThrowUnexpectedSubtype(typeof(DebugAdShow), value.GetType());
            if (value.name != null) { Put(1, value.name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAdShow Read(DebugAdShow instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAdShow(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugAllItems value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAllItems)) ThrowUnexpectedSubtype(typeof(DebugAllItems), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAllItems Read(DebugAllItems instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAllItems(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Zero bytes unless extension data was kept.
        /// </summary>
        private static void Write(DebugAnalyticsEvent value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAnalyticsEvent)) ThrowUnexpectedSubtype(typeof(DebugAnalyticsEvent), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAnalyticsEvent Read(DebugAnalyticsEvent instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAnalyticsEvent(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugAssert value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugAssert)) ThrowUnexpectedSubtype(typeof(DebugAssert), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugAssert Read(DebugAssert instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugAssert(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// line is a nested message written when non-null; colour and duration always go out,
        /// duration read back with ReadSingle.
        /// </summary>
        private static void Write(DebugBulletTrajectory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugBulletTrajectory)) ThrowUnexpectedSubtype(typeof(DebugBulletTrajectory), value.GetType());
            if (value.line != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(value.line, Write, source); }
            Put(2, value.colour, source);
            Put(3, value.duration, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugBulletTrajectory Read(DebugBulletTrajectory instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugBulletTrajectory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // A repeated field 1 merges into the line already read, since Sub receives
                    // instance.line.
                    case 1: instance.line = Sub(instance.line, Read, source); break;
                    case 2: instance.colour = source.ReadUInt32(); break;
                    case 3: instance.duration = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugChangeConfig value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugChangeConfig)) ThrowUnexpectedSubtype(typeof(DebugChangeConfig), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugChangeConfig Read(DebugChangeConfig instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugChangeConfig(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; only replayed extension data.
        /// </summary>
        private static void Write(DebugChangeDefaultLevel value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugChangeDefaultLevel)) ThrowUnexpectedSubtype(typeof(DebugChangeDefaultLevel), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugChangeDefaultLevel Read(DebugChangeDefaultLevel instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugChangeDefaultLevel(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugChangeInfamy value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugChangeInfamy)) ThrowUnexpectedSubtype(typeof(DebugChangeInfamy), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugChangeInfamy Read(DebugChangeInfamy instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugChangeInfamy(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Zero bytes for a new instance.
        /// </summary>
        private static void Write(DebugChangeTeamSize value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugChangeTeamSize)) ThrowUnexpectedSubtype(typeof(DebugChangeTeamSize), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugChangeTeamSize Read(DebugChangeTeamSize instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugChangeTeamSize(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// The three booleans are written even when false, one byte each after the header; rarity
        /// and evo are unpacked lists on fields 4 and 5.
        /// </summary>
        private static void Write(DebugCheatItems value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugCheatItems)) ThrowUnexpectedSubtype(typeof(DebugCheatItems), value.GetType());
            Put(1, value.items, source);
            Put(2, value.perks, source);
            Put(3, value.boxes, source);
            if (value.rarity != null) foreach (var v in value.rarity) { Put(4, v, source); }
            if (value.evo != null) foreach (var v in value.evo) { Put(5, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugCheatItems Read(DebugCheatItems instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugCheatItems(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.items = source.ReadBoolean(); break;
                    case 2: instance.perks = source.ReadBoolean(); break;
                    case 3: instance.boxes = source.ReadBoolean(); break;
                    // Both lists accept packed or unpacked input and append, so an instance passed
                    // in keeps its old entries.
                    case 4: ReadRepeated(source, instance.rarity, r => r.ReadUInt32(), WireType.Variant); break;
                    case 5: ReadRepeated(source, instance.evo, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugCheatPerks value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugCheatPerks)) ThrowUnexpectedSubtype(typeof(DebugCheatPerks), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugCheatPerks Read(DebugCheatPerks instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugCheatPerks(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// item_id is written unconditionally.
        /// </summary>
        private static void Write(DebugCheatShip value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugCheatShip)) ThrowUnexpectedSubtype(typeof(DebugCheatShip), value.GetType());
            Put(1, value.item_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugCheatShip Read(DebugCheatShip instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugCheatShip(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.item_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugClearInventory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugClearInventory)) ThrowUnexpectedSubtype(typeof(DebugClearInventory), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugClearInventory Read(DebugClearInventory instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugClearInventory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Zero bytes for a new instance.
        /// </summary>
        private static void Write(DebugDisableTimeout value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugDisableTimeout)) ThrowUnexpectedSubtype(typeof(DebugDisableTimeout), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugDisableTimeout Read(DebugDisableTimeout instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugDisableTimeout(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugDoUpgrade value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugDoUpgrade)) ThrowUnexpectedSubtype(typeof(DebugDoUpgrade), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugDoUpgrade Read(DebugDoUpgrade instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugDoUpgrade(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugDropBuoy value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugDropBuoy)) ThrowUnexpectedSubtype(typeof(DebugDropBuoy), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugDropBuoy Read(DebugDropBuoy instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugDropBuoy(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Only extension data can be written.
        /// </summary>
        private static void Write(DebugDumpItems value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugDumpItems)) ThrowUnexpectedSubtype(typeof(DebugDumpItems), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugDumpItems Read(DebugDumpItems instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugDumpItems(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugForceStartMatches value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugForceStartMatches)) ThrowUnexpectedSubtype(typeof(DebugForceStartMatches), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugForceStartMatches Read(DebugForceStartMatches instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugForceStartMatches(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugKill value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugKill)) ThrowUnexpectedSubtype(typeof(DebugKill), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugKill Read(DebugKill instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugKill(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; zero bytes when fresh.
        /// </summary>
        private static void Write(DebugKillServer value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugKillServer)) ThrowUnexpectedSubtype(typeof(DebugKillServer), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugKillServer Read(DebugKillServer instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugKillServer(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugLargePacket value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugLargePacket)) ThrowUnexpectedSubtype(typeof(DebugLargePacket), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugLargePacket Read(DebugLargePacket instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugLargePacket(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Each line becomes a field-1 record holding a Line3, itself two nested points, so every
        /// line carries three length prefixes.
        /// </summary>
        private static void Write(DebugLines value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugLines)) ThrowUnexpectedSubtype(typeof(DebugLines), value.GetType());
            if (value.values != null) foreach (var v in value.values) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugLines Read(DebugLines instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugLines(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Lines are appended as new Line3 objects, each read by Read(Line3).
                    case 1: do instance.values.Add(Sub((Line3)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugMaxCrew value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugMaxCrew)) ThrowUnexpectedSubtype(typeof(DebugMaxCrew), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugMaxCrew Read(DebugMaxCrew instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugMaxCrew(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugMessage value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugMessage)) ThrowUnexpectedSubtype(typeof(DebugMessage), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugMessage Read(DebugMessage instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugMessage(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Boxes go out as field-1 records, each an OBB3 nesting an aabb and an orientation.
        /// </summary>
        private static void Write(DebugOBBs value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugOBBs)) ThrowUnexpectedSubtype(typeof(DebugOBBs), value.GetType());
            if (value.values != null) foreach (var v in value.values) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugOBBs Read(DebugOBBs instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugOBBs(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Each record becomes a new OBB3 appended to values.
                    case 1: do instance.values.Add(Sub((OBB3)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugPing value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugPing)) ThrowUnexpectedSubtype(typeof(DebugPing), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugPing Read(DebugPing instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugPing(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; zero bytes when fresh.
        /// </summary>
        private static void Write(DebugPong value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugPong)) ThrowUnexpectedSubtype(typeof(DebugPong), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugPong Read(DebugPong instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugPong(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugServerTimeOffset value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugServerTimeOffset)) ThrowUnexpectedSubtype(typeof(DebugServerTimeOffset), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugServerTimeOffset Read(DebugServerTimeOffset instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugServerTimeOffset(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugSetInventory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugSetInventory)) ThrowUnexpectedSubtype(typeof(DebugSetInventory), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugSetInventory Read(DebugSetInventory instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugSetInventory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugSetName value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugSetName)) ThrowUnexpectedSubtype(typeof(DebugSetName), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugSetName Read(DebugSetName instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugSetName(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Only extension data is written.
        /// </summary>
        private static void Write(DebugSetShipCollision value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugSetShipCollision)) ThrowUnexpectedSubtype(typeof(DebugSetShipCollision), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugSetShipCollision Read(DebugSetShipCollision instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugSetShipCollision(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id always goes out; talent_indexes is an unpacked list on field 2, skipped
        /// when null.
        /// </summary>
        private static void Write(DebugSetTalents value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugSetTalents)) ThrowUnexpectedSubtype(typeof(DebugSetTalents), value.GetType());
            Put(1, value.crew_member_id, source);
            if (value.talent_indexes != null) foreach (var v in value.talent_indexes) { Put(2, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugSetTalents Read(DebugSetTalents instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugSetTalents(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    // talent_indexes accepts either packed or unpacked input and appends to the
                    // existing list.
                    case 2: ReadRepeated(source, instance.talent_indexes, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugSnap value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugSnap)) ThrowUnexpectedSubtype(typeof(DebugSnap), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugSnap Read(DebugSnap instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugSnap(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugTeleport value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugTeleport)) ThrowUnexpectedSubtype(typeof(DebugTeleport), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugTeleport Read(DebugTeleport instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugTeleport(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugTestUsername value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugTestUsername)) ThrowUnexpectedSubtype(typeof(DebugTestUsername), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugTestUsername Read(DebugTestUsername instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugTestUsername(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; zero bytes when fresh.
        /// </summary>
        private static void Write(DebugUpgrade value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugUpgrade)) ThrowUnexpectedSubtype(typeof(DebugUpgrade), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugUpgrade Read(DebugUpgrade instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugUpgrade(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Points go out as field-1 records of Vector3, in list order.
        /// </summary>
        private static void Write(DebugVecs value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugVecs)) ThrowUnexpectedSubtype(typeof(DebugVecs), value.GetType());
            if (value.values != null) foreach (var v in value.values) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugVecs Read(DebugVecs instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugVecs(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Each record is a new Vector3 appended to values.
                    case 1: do instance.values.Add(Sub((Vector3)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugView value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugView)) ThrowUnexpectedSubtype(typeof(DebugView), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugView Read(DebugView instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugView(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// frame is written even when zero.
        /// </summary>
        private static void Write(DebugWaterSnapshot value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugWaterSnapshot)) ThrowUnexpectedSubtype(typeof(DebugWaterSnapshot), value.GetType());
            Put(1, value.frame, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugWaterSnapshot Read(DebugWaterSnapshot instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugWaterSnapshot(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.frame = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DebugWipeAccount value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DebugWipeAccount)) ThrowUnexpectedSubtype(typeof(DebugWipeAccount), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DebugWipeAccount Read(DebugWipeAccount instance, ProtoReader source)
        {
            if (instance == null) { instance = new DebugWipeAccount(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(DenyJoinRequest value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DenyJoinRequest)) ThrowUnexpectedSubtype(typeof(DenyJoinRequest), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DenyJoinRequest Read(DenyJoinRequest instance, ProtoReader source)
        {
            if (instance == null) { instance = new DenyJoinRequest(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// address goes through PutFixed as eight bytes; begin and end follow as ordinary fields,
        /// both unconditional.
        /// </summary>
        private static void Write(DownloadMessages value, ProtoWriter source)
        {
            if (value.GetType() != typeof(DownloadMessages)) ThrowUnexpectedSubtype(typeof(DownloadMessages), value.GetType());
            PutFixed(1, value.address, source);
            Put(2, value.begin, source);
            Put(3, value.end, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static DownloadMessages Read(DownloadMessages instance, ProtoReader source)
        {
            if (instance == null) { instance = new DownloadMessages(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // ReadUInt64 follows the header's wire type, so the fixed-width address reads
                    // back unchanged.
                    case 1: instance.address = source.ReadUInt64(); break;
                    case 2: instance.begin = source.ReadUInt32(); break;
                    case 3: instance.end = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(Emote value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Emote)) ThrowUnexpectedSubtype(typeof(Emote), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Emote Read(Emote instance, ProtoReader source)
        {
            if (instance == null) { instance = new Emote(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// item_id and evolution_id always go out; feed is an unpacked list on field 3.
        /// </summary>
        private static void Write(Evolution value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Evolution)) ThrowUnexpectedSubtype(typeof(Evolution), value.GetType());
            Put(1, value.item_id, source);
            Put(2, value.evolution_id, source);
            if (value.feed != null) foreach (var v in value.feed) { Put(3, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Evolution Read(Evolution instance, ProtoReader source)
        {
            if (instance == null) { instance = new Evolution(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.item_id = source.ReadUInt32(); break;
                    case 2: instance.evolution_id = source.ReadUInt32(); break;
                    // feed accepts packed or unpacked input and appends, so a merged read extends
                    // the list rather than replacing it.
                    case 3: ReadRepeated(source, instance.feed, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(EvolutionResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(EvolutionResult)) ThrowUnexpectedSubtype(typeof(EvolutionResult), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static EvolutionResult Read(EvolutionResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new EvolutionResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(FleetCreate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(FleetCreate)) ThrowUnexpectedSubtype(typeof(FleetCreate), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static FleetCreate Read(FleetCreate instance, ProtoReader source)
        {
            if (instance == null) { instance = new FleetCreate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; zero bytes when fresh.
        /// </summary>
        private static void Write(ForceStartMatches value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ForceStartMatches)) ThrowUnexpectedSubtype(typeof(ForceStartMatches), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ForceStartMatches Read(ForceStartMatches instance, ProtoReader source)
        {
            if (instance == null) { instance = new ForceStartMatches(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(FreeShopSkip value, ProtoWriter source)
        {
            if (value.GetType() != typeof(FreeShopSkip)) ThrowUnexpectedSubtype(typeof(FreeShopSkip), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static FreeShopSkip Read(FreeShopSkip instance, ProtoReader source)
        {
            if (instance == null) { instance = new FreeShopSkip(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(Friends value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Friends)) ThrowUnexpectedSubtype(typeof(Friends), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Friends Read(Friends instance, ProtoReader source)
        {
            if (instance == null) { instance = new Friends(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// item_id always goes out; feed follows unpacked on field 2, one header per id.
        /// </summary>
        private static void Write(FuseItems value, ProtoWriter source)
        {
            if (value.GetType() != typeof(FuseItems)) ThrowUnexpectedSubtype(typeof(FuseItems), value.GetType());
            Put(1, value.item_id, source);
            if (value.feed != null) foreach (var v in value.feed) { Put(2, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static FuseItems Read(FuseItems instance, ProtoReader source)
        {
            if (instance == null) { instance = new FuseItems(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.item_id = source.ReadUInt32(); break;
                    // Either encoding of feed is accepted; values append to the list.
                    case 2: ReadRepeated(source, instance.feed, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(FuseResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(FuseResult)) ThrowUnexpectedSubtype(typeof(FuseResult), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static FuseResult Read(FuseResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new FuseResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(GetDatabaseInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GetDatabaseInfo)) ThrowUnexpectedSubtype(typeof(GetDatabaseInfo), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GetDatabaseInfo Read(GetDatabaseInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new GetDatabaseInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is the only field and is always written fixed-width, so the message is nine bytes
        /// before extension data.
        /// </summary>
        private static void Write(GetGuildInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GetGuildInfo)) ThrowUnexpectedSubtype(typeof(GetGuildInfo), value.GetType());
            PutFixed(1, value.Group, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GetGuildInfo Read(GetGuildInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new GetGuildInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// user_id is written even when zero.
        /// </summary>
        private static void Write(GetPlayerProfile value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GetPlayerProfile)) ThrowUnexpectedSubtype(typeof(GetPlayerProfile), value.GetType());
            Put(1, value.user_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GetPlayerProfile Read(GetPlayerProfile instance, ProtoReader source)
        {
            if (instance == null) { instance = new GetPlayerProfile(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.user_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// error goes through WriteEnum, which checks it against GroupError.Code unless that enum
        /// carries FlagsAttribute.
        /// </summary>
        private static void Write(GroupError value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupError)) ThrowUnexpectedSubtype(typeof(GroupError), value.GetType());
            WriteEnum(1, value.error, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupError Read(GroupError instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupError(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // An error number the enum does not define throws inside ReadEnum.
                    case 1: instance.error = ReadEnum<GroupError.Code>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width; properties is nested when non-null; members, invites and
        /// join_requests are three lists of MemberInfo on fields 3, 4 and 5;
        /// latest_message_sequence always closes the known fields.
        /// </summary>
        private static void Write(GroupInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupInfo)) ThrowUnexpectedSubtype(typeof(GroupInfo), value.GetType());
            PutFixed(1, value.Group, source);
            if (value.properties != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(value.properties, Write, source); }
            if (value.members != null) foreach (var v in value.members) { ProtoWriter.WriteFieldHeader(3, WireType.String, source); Sub(v, Write, source); }
            if (value.invites != null) foreach (var v in value.invites) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(v, Write, source); }
            if (value.join_requests != null) foreach (var v in value.join_requests) { ProtoWriter.WriteFieldHeader(5, WireType.String, source); Sub(v, Write, source); }
            Put(6, value.latest_message_sequence, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupInfo Read(GroupInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    // A second field 2 merges into the existing properties object rather than
                    // replacing it.
                    case 2: instance.properties = Sub(instance.properties, Read, source); break;
                    // The three MemberInfo lists are told apart only by field number, so a member
                    // on field 4 lands in invites even though its record is identical in shape.
                    case 3: do instance.members.Add(Sub((MemberInfo)null, Read, source)); while (source.TryReadFieldHeader(3)); break;
                    case 4: do instance.invites.Add(Sub((MemberInfo)null, Read, source)); while (source.TryReadFieldHeader(4)); break;
                    case 5: do instance.join_requests.Add(Sub((MemberInfo)null, Read, source)); while (source.TryReadFieldHeader(5)); break;
                    case 6: instance.latest_message_sequence = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group and sender both go through PutFixed; sender_name depends on its Specified flag;
        /// sequence and historical always go out. The nine parameter messages on fields 6 to 14 are
        /// each written only when non-null, and Write itself does not stop several from being set
        /// at once.
        /// </summary>
        private static void Write(GroupMessage value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage)) ThrowUnexpectedSubtype(typeof(GroupMessage), value.GetType());
            PutFixed(1, value.Group, source);
            PutFixed(2, value.sender, source);
            if (value.sender_nameSpecified) { Put(3, value.sender_name, source); }
            Put(4, value.sequence, source);
            Put(5, value.historical, source);
            if (value.chat != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, source); Sub(value.chat, Write, source); }
            if (value.invite != null) { ProtoWriter.WriteFieldHeader(7, WireType.String, source); Sub(value.invite, Write, source); }
            if (value.join != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, source); Sub(value.join, Write, source); }
            if (value.kick != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, source); Sub(value.kick, Write, source); }
            if (value.leave != null) { ProtoWriter.WriteFieldHeader(10, WireType.String, source); Sub(value.leave, Write, source); }
            if (value.props != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, source); Sub(value.props, Write, source); }
            if (value.flags != null) { ProtoWriter.WriteFieldHeader(12, WireType.String, source); Sub(value.flags, Write, source); }
            if (value.deny != null) { ProtoWriter.WriteFieldHeader(13, WireType.String, source); Sub(value.deny, Write, source); }
            if (value.offer != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, source); Sub(value.offer, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage Read(GroupMessage instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    case 2: instance.sender = source.ReadUInt64(); break;
                    case 3: instance.sender_name = source.ReadString(); break;
                    case 4: instance.sequence = source.ReadUInt32(); break;
                    case 5: instance.historical = source.ReadBoolean(); break;
                    // Each parameter field is read into its own member, and a repeated one merges
                    // through Sub into the object already there.
                    case 6: instance.chat = Sub(instance.chat, Read, source); break;
                    case 7: instance.invite = Sub(instance.invite, Read, source); break;
                    case 8: instance.join = Sub(instance.join, Read, source); break;
                    case 9: instance.kick = Sub(instance.kick, Read, source); break;
                    case 10: instance.leave = Sub(instance.leave, Read, source); break;
                    case 11: instance.props = Sub(instance.props, Read, source); break;
                    case 12: instance.flags = Sub(instance.flags, Read, source); break;
                    case 13: instance.deny = Sub(instance.deny, Read, source); break;
                    case 14: instance.offer = Sub(instance.offer, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// text is skipped when null.
        /// </summary>
        private static void Write(GroupMessage.ChatParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.ChatParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.ChatParams), value.GetType());
            if (value.text != null) { Put(1, value.text, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.ChatParams Read(GroupMessage.ChatParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.ChatParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.text = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// denied_group is fixed-width via PutFixed; joiner always goes out; denied_name only when
        /// non-null.
        /// </summary>
        private static void Write(GroupMessage.DenyParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.DenyParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.DenyParams), value.GetType());
            PutFixed(1, value.denied_group, source);
            Put(2, value.joiner, source);
            if (value.denied_name != null) { Put(3, value.denied_name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.DenyParams Read(GroupMessage.DenyParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.DenyParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.denied_group = source.ReadUInt64(); break;
                    case 2: instance.joiner = source.ReadUInt32(); break;
                    case 3: instance.denied_name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width; invitee and is_approval always go out; invitee_name, member_info
        /// and group_properties only when non-null, the last two as nested messages.
        /// </summary>
        private static void Write(GroupMessage.InviteParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.InviteParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.InviteParams), value.GetType());
            PutFixed(1, value.Group, source);
            Put(2, value.invitee, source);
            if (value.invitee_name != null) { Put(3, value.invitee_name, source); }
            if (value.member_info != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.member_info, Write, source); }
            Put(5, value.is_approval, source);
            if (value.group_properties != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, source); Sub(value.group_properties, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.InviteParams Read(GroupMessage.InviteParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.InviteParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    case 2: instance.invitee = source.ReadUInt32(); break;
                    case 3: instance.invitee_name = source.ReadString(); break;
                    case 4: instance.member_info = Sub(instance.member_info, Read, source); break;
                    case 5: instance.is_approval = source.ReadBoolean(); break;
                    // group_properties is read by Read(Ocean.Data.Group.Properties), the key-18
                    // type, merged into any existing object.
                    case 6: instance.group_properties = Sub(instance.group_properties, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width; joiner and is_request always go out; member_info is nested when
        /// non-null.
        /// </summary>
        private static void Write(GroupMessage.JoinParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.JoinParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.JoinParams), value.GetType());
            PutFixed(1, value.Group, source);
            Put(2, value.joiner, source);
            if (value.member_info != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, source); Sub(value.member_info, Write, source); }
            Put(4, value.is_request, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.JoinParams Read(GroupMessage.JoinParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.JoinParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    case 2: instance.joiner = source.ReadUInt32(); break;
                    case 3: instance.member_info = Sub(instance.member_info, Read, source); break;
                    case 4: instance.is_request = source.ReadBoolean(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width; kicked always goes out; kicked_name only when non-null.
        /// </summary>
        private static void Write(GroupMessage.KickParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.KickParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.KickParams), value.GetType());
            PutFixed(1, value.Group, source);
            Put(2, value.kicked, source);
            if (value.kicked_name != null) { Put(3, value.kicked_name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.KickParams Read(GroupMessage.KickParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.KickParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    case 2: instance.kicked = source.ReadUInt32(); break;
                    case 3: instance.kicked_name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width; leaver_name is skipped when null.
        /// </summary>
        private static void Write(GroupMessage.LeaveParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.LeaveParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.LeaveParams), value.GetType());
            PutFixed(1, value.Group, source);
            if (value.leaver_name != null) { Put(2, value.leaver_name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.LeaveParams Read(GroupMessage.LeaveParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.LeaveParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    case 2: instance.leaver_name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// user always goes out; flags goes through WriteEnum with Ocean.Data.Group.MemberFlags,
        /// whose attributes decide whether unnamed combinations are allowed.
        /// </summary>
        private static void Write(GroupMessage.MemberFlagsParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.MemberFlagsParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.MemberFlagsParams), value.GetType());
            Put(1, value.user, source);
            WriteEnum(2, value.flags, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.MemberFlagsParams Read(GroupMessage.MemberFlagsParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.MemberFlagsParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.user = source.ReadUInt32(); break;
                    case 2: instance.flags = ReadEnum<Ocean.Data.Group.MemberFlags>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields; an empty offer record inside a GroupMessage still shows up as field 14
        /// with length 0.
        /// </summary>
        private static void Write(GroupMessage.OfferParams value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupMessage.OfferParams)) ThrowUnexpectedSubtype(typeof(GroupMessage.OfferParams), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupMessage.OfferParams Read(GroupMessage.OfferParams instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupMessage.OfferParams(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is fixed-width; code goes through WriteEnum; properties is nested when non-null.
        /// </summary>
        private static void Write(GroupStatus value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GroupStatus)) ThrowUnexpectedSubtype(typeof(GroupStatus), value.GetType());
            PutFixed(1, value.Group, source);
            WriteEnum(2, value.code, source);
            if (value.properties != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, source); Sub(value.properties, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GroupStatus Read(GroupStatus instance, ProtoReader source)
        {
            if (instance == null) { instance = new GroupStatus(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    // A status code that GroupStatus.StatusCode does not define throws in
                    // ReadEnum, unless that enum is a flags enum.
                    case 2: instance.code = ReadEnum<GroupStatus.StatusCode>(source); break;
                    case 3: instance.properties = Sub(instance.properties, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// properties is the only field and is skipped when null.
        /// </summary>
        private static void Write(GuildCreate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GuildCreate)) ThrowUnexpectedSubtype(typeof(GuildCreate), value.GetType());
            if (value.properties != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(value.properties, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GuildCreate Read(GuildCreate instance, ProtoReader source)
        {
            if (instance == null) { instance = new GuildCreate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.properties = Sub(instance.properties, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// partial_name is skipped when null, so an empty search sends zero bytes.
        /// </summary>
        private static void Write(GuildSearch value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GuildSearch)) ThrowUnexpectedSubtype(typeof(GuildSearch), value.GetType());
            if (value.partial_name != null) { Put(1, value.partial_name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GuildSearch Read(GuildSearch instance, ProtoReader source)
        {
            if (instance == null) { instance = new GuildSearch(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.partial_name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Each guild goes out as a field-1 record of GuildSearchResults.Guild.
        /// </summary>
        private static void Write(GuildSearchResults value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GuildSearchResults)) ThrowUnexpectedSubtype(typeof(GuildSearchResults), value.GetType());
            if (value.guilds != null) foreach (var v in value.guilds) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GuildSearchResults Read(GuildSearchResults instance, ProtoReader source)
        {
            if (instance == null) { instance = new GuildSearchResults(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: do instance.guilds.Add(Sub((GuildSearchResults.Guild)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// address is fixed-width via PutFixed; properties nested when non-null; rating,
        /// member_count and capacity always written.
        /// </summary>
        private static void Write(GuildSearchResults.Guild value, ProtoWriter source)
        {
            if (value.GetType() != typeof(GuildSearchResults.Guild)) ThrowUnexpectedSubtype(typeof(GuildSearchResults.Guild), value.GetType());
            PutFixed(1, value.address, source);
            if (value.properties != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(value.properties, Write, source); }
            Put(3, value.rating, source);
            Put(4, value.member_count, source);
            Put(5, value.capacity, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static GuildSearchResults.Guild Read(GuildSearchResults.Guild instance, ProtoReader source)
        {
            if (instance == null) { instance = new GuildSearchResults.Guild(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.address = source.ReadUInt64(); break;
                    case 2: instance.properties = Sub(instance.properties, Read, source); break;
                    case 3: instance.rating = source.ReadUInt32(); break;
                    case 4: instance.member_count = source.ReadUInt32(); break;
                    case 5: instance.capacity = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// object_id and amount always go out; Read takes amount as signed, so a negative change
        /// round-trips at ten bytes.
        /// </summary>
        private static void Write(HealthChange value, ProtoWriter source)
        {
            if (value.GetType() != typeof(HealthChange)) ThrowUnexpectedSubtype(typeof(HealthChange), value.GetType());
            Put(1, value.object_id, source);
            Put(2, value.amount, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static HealthChange Read(HealthChange instance, ProtoReader source)
        {
            if (instance == null) { instance = new HealthChange(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.object_id = source.ReadUInt32(); break;
                    case 2: instance.amount = source.ReadInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(Hello value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Hello)) ThrowUnexpectedSubtype(typeof(Hello), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Hello Read(Hello instance, ProtoReader source)
        {
            if (instance == null) { instance = new Hello(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id is written even when zero.
        /// </summary>
        private static void Write(HurryCrewTraining value, ProtoWriter source)
        {
            if (value.GetType() != typeof(HurryCrewTraining)) ThrowUnexpectedSubtype(typeof(HurryCrewTraining), value.GetType());
            Put(1, value.crew_member_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static HurryCrewTraining Read(HurryCrewTraining instance, ProtoReader source)
        {
            if (instance == null) { instance = new HurryCrewTraining(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id is the single unconditional field.
        /// </summary>
        private static void Write(HurryRespec value, ProtoWriter source)
        {
            if (value.GetType() != typeof(HurryRespec)) ThrowUnexpectedSubtype(typeof(HurryRespec), value.GetType());
            Put(1, value.crew_member_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static HurryRespec Read(HurryRespec instance, ProtoReader source)
        {
            if (instance == null) { instance = new HurryRespec(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(HurryShop value, ProtoWriter source)
        {
            if (value.GetType() != typeof(HurryShop)) ThrowUnexpectedSubtype(typeof(HurryShop), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static HurryShop Read(HurryShop instance, ProtoReader source)
        {
            if (instance == null) { instance = new HurryShop(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(Impulse value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Impulse)) ThrowUnexpectedSubtype(typeof(Impulse), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Impulse Read(Impulse instance, ProtoReader source)
        {
            if (instance == null) { instance = new Impulse(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// provider goes through WriteEnum, checked against InAppPurchase.Provider unless it
        /// carries FlagsAttribute.
        /// </summary>
        private static void Write(InAppPurchase value, ProtoWriter source)
        {
            if (value.GetType() != typeof(InAppPurchase)) ThrowUnexpectedSubtype(typeof(InAppPurchase), value.GetType());
            WriteEnum(1, value.provider, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static InAppPurchase Read(InAppPurchase instance, ProtoReader source)
        {
            if (instance == null) { instance = new InAppPurchase(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.provider = ReadEnum<InAppPurchase.Provider>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(InAppPurchaseSucceeded value, ProtoWriter source)
        {
            if (value.GetType() != typeof(InAppPurchaseSucceeded)) ThrowUnexpectedSubtype(typeof(InAppPurchaseSucceeded), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static InAppPurchaseSucceeded Read(InAppPurchaseSucceeded instance, ProtoReader source)
        {
            if (instance == null) { instance = new InAppPurchaseSucceeded(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// value is written even when zero.
        /// </summary>
        private static void Write(Infamy value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Infamy)) ThrowUnexpectedSubtype(typeof(Infamy), value.GetType());
            Put(1, value.value, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Infamy Read(Infamy instance, ProtoReader source)
        {
            if (instance == null) { instance = new Infamy(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.value = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// object_id, latency and from_frame are all unconditional.
        /// </summary>
        private static void Write(InputLatency value, ProtoWriter source)
        {
            if (value.GetType() != typeof(InputLatency)) ThrowUnexpectedSubtype(typeof(InputLatency), value.GetType());
            Put(1, value.object_id, source);
            Put(2, value.latency, source);
            Put(3, value.from_frame, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static InputLatency Read(InputLatency instance, ProtoReader source)
        {
            if (instance == null) { instance = new InputLatency(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.object_id = source.ReadUInt32(); break;
                    case 2: instance.latency = source.ReadUInt32(); break;
                    case 3: instance.from_frame = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// throttle and turning are float lists written unpacked, each element its own Fixed32
        /// record (tag 0x0D for field 1, 0x1D for field 3). The offsets and velocities hang on
        /// Specified flags, while turret_orientation and turret_pitch always go out.
        /// </summary>
        private static void Write(InputUpdate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(InputUpdate)) ThrowUnexpectedSubtype(typeof(InputUpdate), value.GetType());
            if (value.throttle != null) foreach (var v in value.throttle) { Put(1, v, source); }
            if (value.throttle_offsetSpecified) { Put(2, value.throttle_offset, source); }
            if (value.turning != null) foreach (var v in value.turning) { Put(3, v, source); }
            if (value.turning_offsetSpecified) { Put(4, value.turning_offset, source); }
            Put(5, value.turret_orientation, source);
            if (value.turret_angular_velocitySpecified) { Put(6, value.turret_angular_velocity, source); }
            Put(7, value.turret_pitch, source);
            if (value.turret_pitch_velocitySpecified) { Put(8, value.turret_pitch_velocity, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static InputUpdate Read(InputUpdate instance, ProtoReader source)
        {
            if (instance == null) { instance = new InputUpdate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Packed float lists carry Fixed32 elements inside the block: two throttle
                    // values arrive packed as 0x0A 0x08 and eight bytes, or unpacked as two 0x0D
                    // records of five bytes each.
                    case 1: ReadRepeated(source, instance.throttle, r => r.ReadSingle(), WireType.Fixed32); break;
                    // throttle_offset and turning_offset are read as signed int32.
                    case 2: instance.throttle_offset = source.ReadInt32(); break;
                    case 3: ReadRepeated(source, instance.turning, r => r.ReadSingle(), WireType.Fixed32); break;
                    case 4: instance.turning_offset = source.ReadInt32(); break;
                    case 5: instance.turret_orientation = source.ReadSingle(); break;
                    case 6: instance.turret_angular_velocity = source.ReadSingle(); break;
                    case 7: instance.turret_pitch = source.ReadSingle(); break;
                    case 8: instance.turret_pitch_velocity = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// slots always goes out; items follow as field-2 records of Item.
        /// </summary>
        private static void Write(Inventory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Inventory)) ThrowUnexpectedSubtype(typeof(Inventory), value.GetType());
            Put(1, value.slots, source);
            if (value.items != null) foreach (var v in value.items) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Inventory Read(Inventory instance, ProtoReader source)
        {
            if (instance == null) { instance = new Inventory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.slots = source.ReadUInt32(); break;
                    // Items are read until a header other than field 2 stops TryReadFieldHeader,
                    // and each is a new Item.
                    case 2: do instance.items.Add(Sub((Item)null, Read, source)); while (source.TryReadFieldHeader(2)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// new_size is written even when zero.
        /// </summary>
        private static void Write(InventorySizeChanged value, ProtoWriter source)
        {
            if (value.GetType() != typeof(InventorySizeChanged)) ThrowUnexpectedSubtype(typeof(InventorySizeChanged), value.GetType());
            Put(1, value.new_size, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static InventorySizeChanged Read(InventorySizeChanged instance, ProtoReader source)
        {
            if (instance == null) { instance = new InventorySizeChanged(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.new_size = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// group_type goes through WriteEnum with Ocean.Data.Group.Type; user always goes out.
        /// </summary>
        private static void Write(InviteToGroup value, ProtoWriter source)
        {
            if (value.GetType() != typeof(InviteToGroup)) ThrowUnexpectedSubtype(typeof(InviteToGroup), value.GetType());
            WriteEnum(1, value.group_type, source);
            Put(2, value.user, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static InviteToGroup Read(InviteToGroup instance, ProtoReader source)
        {
            if (instance == null) { instance = new InviteToGroup(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.group_type = ReadEnum<Ocean.Data.Group.Type>(source); break;
                    case 2: instance.user = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Every scalar here depends on its Specified flag, so an Item with only transient_id set
        /// encodes to one header and its value; perks is an unpacked list on field 7.
        /// </summary>
        private static void Write(Item value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Item)) ThrowUnexpectedSubtype(typeof(Item), value.GetType());
            if (value.transient_idSpecified) { Put(1, value.transient_id, source); }
            if (value.typeSpecified) { Put(2, value.type, source); }
            if (value.contextSpecified) { Put(3, value.context, source); }
            if (value.indexSpecified) { Put(4, value.index, source); }
            if (value.xpSpecified) { Put(5, value.xp, source); }
            if (value.output_xpSpecified) { Put(6, value.output_xp, source); }
            if (value.perks != null) foreach (var v in value.perks) { Put(7, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Item Read(Item instance, ProtoReader source)
        {
            if (instance == null) { instance = new Item(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.transient_id = source.ReadUInt32(); break;
                    case 2: instance.type = source.ReadUInt32(); break;
                    // context and index are read as signed, so a negative value round-trips at ten
                    // bytes.
                    case 3: instance.context = source.ReadInt32(); break;
                    case 4: instance.index = source.ReadInt32(); break;
                    case 5: instance.xp = source.ReadUInt32(); break;
                    case 6: instance.output_xp = source.ReadUInt32(); break;
                    // perks accepts packed or unpacked input and appends to the existing list.
                    case 7: ReadRepeated(source, instance.perks, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Ten fields: player_id, skill_index, cooldown_end, gravity and timestamp always; position
        /// and velocity nested when non-null; userdata and activation_sequence under Specified
        /// flags; angles as an unpacked float list on field 10.
        /// </summary>
        private static void Write(ItemActivate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ItemActivate)) ThrowUnexpectedSubtype(typeof(ItemActivate), value.GetType());
            Put(1, value.player_id, source);
            Put(2, value.skill_index, source);
            Put(3, value.cooldown_end, source);
            if (value.position != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.position, Write, source); }
            if (value.velocity != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, source); Sub(value.velocity, Write, source); }
            Put(6, value.gravity, source);
            Put(7, value.timestamp, source);
            if (value.userdataSpecified) { Put(8, value.userdata, source); }
            if (value.activation_sequenceSpecified) { Put(9, value.activation_sequence, source); }
            if (value.angles != null) foreach (var v in value.angles) { Put(10, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ItemActivate Read(ItemActivate instance, ProtoReader source)
        {
            if (instance == null) { instance = new ItemActivate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.player_id = source.ReadUInt32(); break;
                    case 2: instance.skill_index = source.ReadUInt32(); break;
                    case 3: instance.cooldown_end = source.ReadUInt32(); break;
                    case 4: instance.position = Sub(instance.position, Read, source); break;
                    case 5: instance.velocity = Sub(instance.velocity, Read, source); break;
                    case 6: instance.gravity = source.ReadSingle(); break;
                    case 7: instance.timestamp = source.ReadUInt32(); break;
                    case 8: instance.userdata = source.ReadUInt32(); break;
                    case 9: instance.activation_sequence = source.ReadUInt32(); break;
                    // Field 10 has the tag (10 << 3) | 2 = 0x52 when packed and (10 << 3) | 5 =
                    // 0x55 when unpacked; ReadRepeated accepts both.
                    case 10: ReadRepeated(source, instance.angles, r => r.ReadSingle(), WireType.Fixed32); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// client_id and team always go out; username only when non-null.
        /// </summary>
        private static void Write(Join value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Join)) ThrowUnexpectedSubtype(typeof(Join), value.GetType());
            Put(1, value.client_id, source);
            if (value.username != null) { Put(2, value.username, source); }
            Put(3, value.team, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Join Read(Join instance, ProtoReader source)
        {
            if (instance == null) { instance = new Join(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.client_id = source.ReadUInt32(); break;
                    case 2: instance.username = source.ReadString(); break;
                    case 3: instance.team = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is the only field, fixed-width through PutFixed.
        /// </summary>
        private static void Write(JoinGroup value, ProtoWriter source)
        {
            if (value.GetType() != typeof(JoinGroup)) ThrowUnexpectedSubtype(typeof(JoinGroup), value.GetType());
            PutFixed(1, value.Group, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static JoinGroup Read(JoinGroup instance, ProtoReader source)
        {
            if (instance == null) { instance = new JoinGroup(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(JoinMatchmaking value, ProtoWriter source)
        {
            if (value.GetType() != typeof(JoinMatchmaking)) ThrowUnexpectedSubtype(typeof(JoinMatchmaking), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static JoinMatchmaking Read(JoinMatchmaking instance, ProtoReader source)
        {
            if (instance == null) { instance = new JoinMatchmaking(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(KickFromGroup value, ProtoWriter source)
        {
            if (value.GetType() != typeof(KickFromGroup)) ThrowUnexpectedSubtype(typeof(KickFromGroup), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static KickFromGroup Read(KickFromGroup instance, ProtoReader source)
        {
            if (instance == null) { instance = new KickFromGroup(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// nested_opcode depends on its Specified flag; nested_data is skipped when null; remaining
        /// always goes out, even zero.
        /// </summary>
        private static void Write(LargePacket value, ProtoWriter source)
        {
            if (value.GetType() != typeof(LargePacket)) ThrowUnexpectedSubtype(typeof(LargePacket), value.GetType());
            if (value.nested_opcodeSpecified) { Put(1, value.nested_opcode, source); }
            if (value.nested_data != null) { Put(2, value.nested_data, source); }
            Put(3, value.remaining, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static LargePacket Read(LargePacket instance, ProtoReader source)
        {
            if (instance == null) { instance = new LargePacket(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.nested_opcode = source.ReadUInt32(); break;
                    // nested_data is a new array each time, so a second field 2 replaces the first
                    // payload.
                    case 2: instance.nested_data = ProtoReader.AppendBytes(null, source); break;
                    case 3: instance.remaining = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// type goes through WriteEnum with Leaderboard.Type; entries follow as field-2 records.
        /// </summary>
        private static void Write(Leaderboard value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Leaderboard)) ThrowUnexpectedSubtype(typeof(Leaderboard), value.GetType());
            WriteEnum(1, value.type, source);
            if (value.entries != null) foreach (var v in value.entries) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Leaderboard Read(Leaderboard instance, ProtoReader source)
        {
            if (instance == null) { instance = new Leaderboard(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.type = ReadEnum<Leaderboard.Type>(source); break;
                    case 2: do instance.entries.Add(Sub((Leaderboard.Entry)null, Read, source)); while (source.TryReadFieldHeader(2)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Nine fields: id, rank, captain_level and points always; the four strings when non-null;
        /// guild_id under its Specified flag and as a varint through Put, not through PutFixed as
        /// the group addresses are.
        /// </summary>
        private static void Write(Leaderboard.Entry value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Leaderboard.Entry)) ThrowUnexpectedSubtype(typeof(Leaderboard.Entry), value.GetType());
            Put(1, value.id, source);
            Put(2, value.rank, source);
            if (value.name != null) { Put(3, value.name, source); }
            Put(4, value.captain_level, source);
            Put(5, value.points, source);
            if (value.country != null) { Put(6, value.country, source); }
            if (value.guild_idSpecified) { Put(7, value.guild_id, source); }
            if (value.guild_name != null) { Put(8, value.guild_name, source); }
            if (value.guild_tag != null) { Put(9, value.guild_tag, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Leaderboard.Entry Read(Leaderboard.Entry instance, ProtoReader source)
        {
            if (instance == null) { instance = new Leaderboard.Entry(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.rank = source.ReadUInt32(); break;
                    case 3: instance.name = source.ReadString(); break;
                    case 4: instance.captain_level = source.ReadUInt32(); break;
                    case 5: instance.points = source.ReadUInt32(); break;
                    case 6: instance.country = source.ReadString(); break;
                    // ReadUInt64 takes guild_id in either varint or fixed form.
                    case 7: instance.guild_id = source.ReadUInt64(); break;
                    case 8: instance.guild_name = source.ReadString(); break;
                    case 9: instance.guild_tag = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// client_id is written even when zero.
        /// </summary>
        private static void Write(Leave value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Leave)) ThrowUnexpectedSubtype(typeof(Leave), value.GetType());
            Put(1, value.client_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Leave Read(Leave instance, ProtoReader source)
        {
            if (instance == null) { instance = new Leave(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.client_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(LeaveGroup value, ProtoWriter source)
        {
            if (value.GetType() != typeof(LeaveGroup)) ThrowUnexpectedSubtype(typeof(LeaveGroup), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static LeaveGroup Read(LeaveGroup instance, ProtoReader source)
        {
            if (instance == null) { instance = new LeaveGroup(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(LeaveMatch value, ProtoWriter source)
        {
            if (value.GetType() != typeof(LeaveMatch)) ThrowUnexpectedSubtype(typeof(LeaveMatch), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static LeaveMatch Read(LeaveMatch instance, ProtoReader source)
        {
            if (instance == null) { instance = new LeaveMatch(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// a and b are nested points, each skipped when null.
        /// </summary>
        private static void Write(Line3 value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Line3)) ThrowUnexpectedSubtype(typeof(Line3), value.GetType());
            if (value.a != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(value.a, Write, source); }
            if (value.b != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(value.b, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Line3 Read(Line3 instance, ProtoReader source)
        {
            if (instance == null) { instance = new Line3(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // A repeated field 1 or 2 merges into the point already read.
                    case 1: instance.a = Sub(instance.a, Read, source); break;
                    case 2: instance.b = Sub(instance.b, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// map_id and self_client_id always go out; arena_info, wave_velocity and wave_scale are
        /// nested and skipped when null; the two amplitudes always go out.
        /// </summary>
        private static void Write(LoadMap value, ProtoWriter source)
        {
            if (value.GetType() != typeof(LoadMap)) ThrowUnexpectedSubtype(typeof(LoadMap), value.GetType());
            Put(1, value.map_id, source);
            Put(2, value.self_client_id, source);
            if (value.arena_info != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, source); Sub(value.arena_info, Write, source); }
            if (value.wave_velocity != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.wave_velocity, Write, source); }
            if (value.wave_scale != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, source); Sub(value.wave_scale, Write, source); }
            Put(6, value.wave_amplitude_add, source);
            Put(7, value.wave_amplitude_mul, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static LoadMap Read(LoadMap instance, ProtoReader source)
        {
            if (instance == null) { instance = new LoadMap(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.map_id = source.ReadUInt32(); break;
                    case 2: instance.self_client_id = source.ReadUInt32(); break;
                    // arena_info is read by Read(ArenaInfo), which in turn reads its teams and
                    // players.
                    case 3: instance.arena_info = Sub(instance.arena_info, Read, source); break;
                    case 4: instance.wave_velocity = Sub(instance.wave_velocity, Read, source); break;
                    case 5: instance.wave_scale = Sub(instance.wave_scale, Read, source); break;
                    case 6: instance.wave_amplitude_add = source.ReadSingle(); break;
                    case 7: instance.wave_amplitude_mul = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(LocalChat value, ProtoWriter source)
        {
            if (value.GetType() != typeof(LocalChat)) ThrowUnexpectedSubtype(typeof(LocalChat), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static LocalChat Read(LocalChat instance, ProtoReader source)
        {
            if (instance == null) { instance = new LocalChat(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(MapReady value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MapReady)) ThrowUnexpectedSubtype(typeof(MapReady), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MapReady Read(MapReady instance, ProtoReader source)
        {
            if (instance == null) { instance = new MapReady(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// map_id is written even when zero.
        /// </summary>
        private static void Write(MapTravel value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MapTravel)) ThrowUnexpectedSubtype(typeof(MapTravel), value.GetType());
            Put(1, value.map_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MapTravel Read(MapTravel instance, ProtoReader source)
        {
            if (instance == null) { instance = new MapTravel(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.map_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(MatchmakingCanceled value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MatchmakingCanceled)) ThrowUnexpectedSubtype(typeof(MatchmakingCanceled), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MatchmakingCanceled Read(MatchmakingCanceled instance, ProtoReader source)
        {
            if (instance == null) { instance = new MatchmakingCanceled(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// players_in_queue and average_wait_time are both unconditional; the wait time is read
        /// back with ReadSingle.
        /// </summary>
        private static void Write(MatchmakingStats value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MatchmakingStats)) ThrowUnexpectedSubtype(typeof(MatchmakingStats), value.GetType());
            Put(1, value.players_in_queue, source);
            Put(2, value.average_wait_time, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MatchmakingStats Read(MatchmakingStats instance, ProtoReader source)
        {
            if (instance == null) { instance = new MatchmakingStats(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.players_in_queue = source.ReadUInt32(); break;
                    case 2: instance.average_wait_time = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id, flags and infamy always go out, flags through WriteEnum with MemberFlags; name is
        /// skipped when null.
        /// </summary>
        private static void Write(MemberInfo value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MemberInfo)) ThrowUnexpectedSubtype(typeof(MemberInfo), value.GetType());
            Put(1, value.id, source);
            if (value.name != null) { Put(2, value.name, source); }
            WriteEnum(3, value.flags, source);
            Put(4, value.infamy, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MemberInfo Read(MemberInfo instance, ProtoReader source)
        {
            if (instance == null) { instance = new MemberInfo(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.name = source.ReadString(); break;
                    // ReadEnum rejects an undefined flags number unless MemberFlags itself carries
                    // FlagsAttribute.
                    case 3: instance.flags = ReadEnum<Ocean.Data.Group.MemberFlags>(source); break;
                    case 4: instance.infamy = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Each bundled message is a field-1 record wrapping an opcode and its raw bytes.
        /// </summary>
        private static void Write(MessageBundle value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MessageBundle)) ThrowUnexpectedSubtype(typeof(MessageBundle), value.GetType());
            if (value.messages != null) foreach (var v in value.messages) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MessageBundle Read(MessageBundle instance, ProtoReader source)
        {
            if (instance == null) { instance = new MessageBundle(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Records are appended in wire order, so the bundle keeps its messages in the
                    // order sent.
                    case 1: do instance.messages.Add(Sub((BundledMessage)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// All three fields go out unconditionally.
        /// </summary>
        private static void Write(MoveItem value, ProtoWriter source)
        {
            if (value.GetType() != typeof(MoveItem)) ThrowUnexpectedSubtype(typeof(MoveItem), value.GetType());
            Put(1, value.transient_id, source);
            Put(2, value.context, source);
            Put(3, value.index, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static MoveItem Read(MoveItem instance, ProtoReader source)
        {
            if (instance == null) { instance = new MoveItem(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.transient_id = source.ReadUInt32(); break;
                    // context and index are read as signed int32.
                    case 2: instance.context = source.ReadInt32(); break;
                    case 3: instance.index = source.ReadInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// client_id, object_id, boat_item and direction always go out; position and hitbox are
        /// nested when non-null; health, weapon_item_id and spawn_point_id depend on Specified
        /// flags.
        /// </summary>
        private static void Write(NewBoat value, ProtoWriter source)
        {
            if (value.GetType() != typeof(NewBoat)) ThrowUnexpectedSubtype(typeof(NewBoat), value.GetType());
            Put(1, value.client_id, source);
            Put(2, value.object_id, source);
            Put(3, value.boat_item, source);
            if (value.position != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.position, Write, source); }
            Put(5, value.direction, source);
            if (value.hitbox != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, source); Sub(value.hitbox, Write, source); }
            if (value.healthSpecified) { Put(7, value.health, source); }
            if (value.weapon_item_idSpecified) { Put(8, value.weapon_item_id, source); }
            if (value.spawn_point_idSpecified) { Put(9, value.spawn_point_id, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// A missing optional field leaves that member as the instance had it.
        /// </summary>
        private static NewBoat Read(NewBoat instance, ProtoReader source)
        {
            if (instance == null) { instance = new NewBoat(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.client_id = source.ReadUInt32(); break;
                    case 2: instance.object_id = source.ReadUInt32(); break;
                    case 3: instance.boat_item = source.ReadUInt32(); break;
                    case 4: instance.position = Sub(instance.position, Read, source); break;
                    case 5: instance.direction = source.ReadSingle(); break;
                    case 6: instance.hitbox = Sub(instance.hitbox, Read, source); break;
                    case 7: instance.health = source.ReadUInt32(); break;
                    case 8: instance.weapon_item_id = source.ReadUInt32(); break;
                    case 9: instance.spawn_point_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Six fields always go out; source_player alone depends on its Specified flag.
        /// </summary>
        private static void Write(NewBuff value, ProtoWriter source)
        {
            if (value.GetType() != typeof(NewBuff)) ThrowUnexpectedSubtype(typeof(NewBuff), value.GetType());
            Put(1, value.id, source);
            Put(2, value.skill_index, source);
            Put(3, value.effect_id, source);
            Put(4, value.target_player, source);
            if (value.source_playerSpecified) { Put(5, value.source_player, source); }
            Put(6, value.start_time, source);
            Put(7, value.duration, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static NewBuff Read(NewBuff instance, ProtoReader source)
        {
            if (instance == null) { instance = new NewBuff(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.skill_index = source.ReadUInt32(); break;
                    case 3: instance.effect_id = source.ReadUInt32(); break;
                    case 4: instance.target_player = source.ReadUInt32(); break;
                    case 5: instance.source_player = source.ReadUInt32(); break;
                    case 6: instance.start_time = source.ReadUInt32(); break;
                    case 7: instance.duration = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// object_id, object_type and initial_frame_id are unconditional; initial_position is
        /// nested when non-null.
        /// </summary>
        private static void Write(NewObject value, ProtoWriter source)
        {
            if (value.GetType() != typeof(NewObject)) ThrowUnexpectedSubtype(typeof(NewObject), value.GetType());
            Put(1, value.object_id, source);
            Put(2, value.object_type, source);
            if (value.initial_position != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, source); Sub(value.initial_position, Write, source); }
            Put(4, value.initial_frame_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static NewObject Read(NewObject instance, ProtoReader source)
        {
            if (instance == null) { instance = new NewObject(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.object_id = source.ReadUInt32(); break;
                    case 2: instance.object_type = source.ReadUInt32(); break;
                    case 3: instance.initial_position = Sub(instance.initial_position, Read, source); break;
                    case 4: instance.initial_frame_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        private static void Write(NewRope value, ProtoWriter source)
        {
            if (value.GetType() != typeof(NewRope)) ThrowUnexpectedSubtype(typeof(NewRope), value.GetType());
            Put(1, value.rope_id, source);
            Put(2, value.source_id, source);
            Put(3, value.target_id, source);
            if (value.@params != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.@params, Write, source); }
            Put(5, value.start_time, source);
            Put(6, value.end_time, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static NewRope Read(NewRope instance, ProtoReader source)
        {
            if (instance == null) { instance = new NewRope(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.rope_id = source.ReadUInt32(); break;
                    case 2: instance.source_id = source.ReadUInt32(); break;
                    case 3: instance.target_id = source.ReadUInt32(); break;
                    case 4: instance.@params = Sub(instance.@params, Read, source); break;
                    case 5: instance.start_time = source.ReadUInt32(); break;
                    case 6: instance.end_time = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// source_mass, target_mass and pull_strength are all unconditional.
        /// </summary>
        private static void Write(NewRope.Params value, ProtoWriter source)
        {
            if (value.GetType() != typeof(NewRope.Params)) ThrowUnexpectedSubtype(typeof(NewRope.Params), value.GetType());
            Put(1, value.source_mass, source);
            Put(2, value.target_mass, source);
            Put(3, value.pull_strength, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static NewRope.Params Read(NewRope.Params instance, ProtoReader source)
        {
            if (instance == null) { instance = new NewRope.Params(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.source_mass = source.ReadSingle(); break;
                    case 2: instance.target_mass = source.ReadSingle(); break;
                    case 3: instance.pull_strength = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// aabb and orientation are nested messages, each skipped when null.
        /// </summary>
        private static void Write(OBB3 value, ProtoWriter source)
        {
            if (value.GetType() != typeof(OBB3)) ThrowUnexpectedSubtype(typeof(OBB3), value.GetType());
            if (value.aabb != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(value.aabb, Write, source); }
            if (value.orientation != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(value.orientation, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static OBB3 Read(OBB3 instance, ProtoReader source)
        {
            if (instance == null) { instance = new OBB3(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.aabb = Sub(instance.aabb, Read, source); break;
                    case 2: instance.orientation = Sub(instance.orientation, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// transient_id is written even when zero.
        /// </summary>
        private static void Write(OpenItem value, ProtoWriter source)
        {
            if (value.GetType() != typeof(OpenItem)) ThrowUnexpectedSubtype(typeof(OpenItem), value.GetType());
            Put(1, value.transient_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static OpenItem Read(OpenItem instance, ProtoReader source)
        {
            if (instance == null) { instance = new OpenItem(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.transient_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// type goes through WriteEnum with Leaderboard.Type.
        /// </summary>
        private static void Write(OpenLeaderboard value, ProtoWriter source)
        {
            if (value.GetType() != typeof(OpenLeaderboard)) ThrowUnexpectedSubtype(typeof(OpenLeaderboard), value.GetType());
            WriteEnum(1, value.type, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static OpenLeaderboard Read(OpenLeaderboard instance, ProtoReader source)
        {
            if (instance == null) { instance = new OpenLeaderboard(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // The same enum as Leaderboard.type, so a number undefined there is rejected
                    // here as well.
                    case 1: instance.type = ReadEnum<Leaderboard.Type>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// transient_id is an unpacked list on field 1; resources follow as field-2 records of
        /// Resource.
        /// </summary>
        private static void Write(OpenResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(OpenResult)) ThrowUnexpectedSubtype(typeof(OpenResult), value.GetType());
            if (value.transient_id != null) foreach (var v in value.transient_id) { Put(1, v, source); }
            if (value.resources != null) foreach (var v in value.resources) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static OpenResult Read(OpenResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new OpenResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // transient_id accepts packed or unpacked input; resources are appended as new
                    // Resource objects.
                    case 1: ReadRepeated(source, instance.transient_id, r => r.ReadUInt32(), WireType.Variant); break;
                    case 2: do instance.resources.Add(Sub((Resource)null, Read, source)); while (source.TryReadFieldHeader(2)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(OutOfSync value, ProtoWriter source)
        {
            if (value.GetType() != typeof(OutOfSync)) ThrowUnexpectedSubtype(typeof(OutOfSync), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static OutOfSync Read(OutOfSync instance, ProtoReader source)
        {
            if (instance == null) { instance = new OutOfSync(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Twelve fields: object_id, orientation, turret_orientation and turret_pitch always;
        /// position and velocity nested when non-null; six others, including throttle and
        /// timestamp, under Specified flags.
        /// </summary>
        private static void Write(PhysUpdate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(PhysUpdate)) ThrowUnexpectedSubtype(typeof(PhysUpdate), value.GetType());
            Put(1, value.object_id, source);
            if (value.position != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(value.position, Write, source); }
            Put(3, value.orientation, source);
            if (value.velocity != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.velocity, Write, source); }
            if (value.angular_velocitySpecified) { Put(5, value.angular_velocity, source); }
            Put(6, value.turret_orientation, source);
            if (value.turret_angular_velocitySpecified) { Put(7, value.turret_angular_velocity, source); }
            Put(8, value.turret_pitch, source);
            if (value.turret_pitch_velocitySpecified) { Put(9, value.turret_pitch_velocity, source); }
            if (value.throttleSpecified) { Put(10, value.throttle, source); }
            if (value.input_latencySpecified) { Put(11, value.input_latency, source); }
            if (value.timestampSpecified) { Put(12, value.timestamp, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Fields arriving in any order are accepted, since each case only assigns its own member.
        /// </summary>
        private static PhysUpdate Read(PhysUpdate instance, ProtoReader source)
        {
            if (instance == null) { instance = new PhysUpdate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.object_id = source.ReadUInt32(); break;
                    case 2: instance.position = Sub(instance.position, Read, source); break;
                    case 3: instance.orientation = source.ReadSingle(); break;
                    case 4: instance.velocity = Sub(instance.velocity, Read, source); break;
                    case 5: instance.angular_velocity = source.ReadSingle(); break;
                    case 6: instance.turret_orientation = source.ReadSingle(); break;
                    case 7: instance.turret_angular_velocity = source.ReadSingle(); break;
                    case 8: instance.turret_pitch = source.ReadSingle(); break;
                    case 9: instance.turret_pitch_velocity = source.ReadSingle(); break;
                    case 10: instance.throttle = source.ReadSingle(); break;
                    case 11: instance.input_latency = source.ReadUInt32(); break;
                    case 12: instance.timestamp = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id, level and talent_index are all unconditional.
        /// </summary>
        private static void Write(PickTalent value, ProtoWriter source)
        {
            if (value.GetType() != typeof(PickTalent)) ThrowUnexpectedSubtype(typeof(PickTalent), value.GetType());
            Put(1, value.crew_member_id, source);
            Put(2, value.level, source);
            Put(3, value.talent_index, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static PickTalent Read(PickTalent instance, ProtoReader source)
        {
            if (instance == null) { instance = new PickTalent(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    case 2: instance.level = source.ReadUInt32(); break;
                    case 3: instance.talent_index = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Seven scalars always go out; name is skipped when null; favourite_ships and
        /// favourite_items are unpacked lists; achievements are field-10 records.
        /// </summary>
        private static void Write(PlayerProfile value, ProtoWriter source)
        {
            if (value.GetType() != typeof(PlayerProfile)) ThrowUnexpectedSubtype(typeof(PlayerProfile), value.GetType());
            Put(1, value.user_id, source);
            if (value.name != null) { Put(2, value.name, source); }
            Put(3, value.battle_count, source);
            Put(4, value.win_count, source);
            Put(5, value.kills, source);
            Put(6, value.win_rate_30d, source);
            Put(7, value.infamy, source);
            if (value.favourite_ships != null) foreach (var v in value.favourite_ships) { Put(8, v, source); }
            if (value.favourite_items != null) foreach (var v in value.favourite_items) { Put(9, v, source); }
            if (value.achievements != null) foreach (var v in value.achievements) { ProtoWriter.WriteFieldHeader(10, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static PlayerProfile Read(PlayerProfile instance, ProtoReader source)
        {
            if (instance == null) { instance = new PlayerProfile(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.user_id = source.ReadUInt32(); break;
                    case 2: instance.name = source.ReadString(); break;
                    case 3: instance.battle_count = source.ReadUInt32(); break;
                    case 4: instance.win_count = source.ReadUInt32(); break;
                    case 5: instance.kills = source.ReadUInt32(); break;
                    case 6: instance.win_rate_30d = source.ReadSingle(); break;
                    case 7: instance.infamy = source.ReadUInt32(); break;
                    // Both favourite lists accept packed or unpacked input and append.
                    case 8: ReadRepeated(source, instance.favourite_ships, r => r.ReadUInt32(), WireType.Variant); break;
                    case 9: ReadRepeated(source, instance.favourite_items, r => r.ReadUInt32(), WireType.Variant); break;
                    case 10: do instance.achievements.Add(Sub((PlayerProfile.Achievement)null, Read, source)); while (source.TryReadFieldHeader(10)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id and count are both unconditional.
        /// </summary>
        private static void Write(PlayerProfile.Achievement value, ProtoWriter source)
        {
            if (value.GetType() != typeof(PlayerProfile.Achievement)) ThrowUnexpectedSubtype(typeof(PlayerProfile.Achievement), value.GetType());
            Put(1, value.id, source);
            Put(2, value.count, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static PlayerProfile.Achievement Read(PlayerProfile.Achievement instance, ProtoReader source)
        {
            if (instance == null) { instance = new PlayerProfile.Achievement(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.count = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(PlayerProfileGetFailed value, ProtoWriter source)
        {
            if (value.GetType() != typeof(PlayerProfileGetFailed)) ThrowUnexpectedSubtype(typeof(PlayerProfileGetFailed), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static PlayerProfileGetFailed Read(PlayerProfileGetFailed instance, ProtoReader source)
        {
            if (instance == null) { instance = new PlayerProfileGetFailed(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// owner_id, skill_id and effect_id always go out; position is nested when non-null;
        /// expiration_frame depends on its Specified flag.
        /// </summary>
        private static void Write(Projectile value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Projectile)) ThrowUnexpectedSubtype(typeof(Projectile), value.GetType());
            Put(1, value.owner_id, source);
            Put(2, value.skill_id, source);
            Put(3, value.effect_id, source);
            if (value.position != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, source); Sub(value.position, Write, source); }
            if (value.expiration_frameSpecified) { Put(5, value.expiration_frame, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Projectile Read(Projectile instance, ProtoReader source)
        {
            if (instance == null) { instance = new Projectile(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.owner_id = source.ReadUInt32(); break;
                    case 2: instance.skill_id = source.ReadUInt32(); break;
                    case 3: instance.effect_id = source.ReadUInt32(); break;
                    case 4: instance.position = Sub(instance.position, Read, source); break;
                    case 5: instance.expiration_frame = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id and effect_id always go out; userdata and activation_sequence depend on Specified
        /// flags.
        /// </summary>
        private static void Write(ProjectileCreate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ProjectileCreate)) ThrowUnexpectedSubtype(typeof(ProjectileCreate), value.GetType());
            Put(1, value.id, source);
            Put(2, value.effect_id, source);
            if (value.userdataSpecified) { Put(3, value.userdata, source); }
            if (value.activation_sequenceSpecified) { Put(4, value.activation_sequence, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ProjectileCreate Read(ProjectileCreate instance, ProtoReader source)
        {
            if (instance == null) { instance = new ProjectileCreate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.effect_id = source.ReadUInt32(); break;
                    case 3: instance.userdata = source.ReadUInt32(); break;
                    case 4: instance.activation_sequence = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id is written even when zero.
        /// </summary>
        private static void Write(ProjectileDestroy value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ProjectileDestroy)) ThrowUnexpectedSubtype(typeof(ProjectileDestroy), value.GetType());
            Put(1, value.id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ProjectileDestroy Read(ProjectileDestroy instance, ProtoReader source)
        {
            if (instance == null) { instance = new ProjectileDestroy(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// x, y, z and w always go out; each is read with ReadSingle, and written as a float each
        /// takes a one-byte header plus four bytes, twenty bytes even for the identity rotation.
        /// </summary>
        private static void Write(Quaternion value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Quaternion)) ThrowUnexpectedSubtype(typeof(Quaternion), value.GetType());
            Put(1, value.x, source);
            Put(2, value.y, source);
            Put(3, value.z, source);
            Put(4, value.w, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Quaternion Read(Quaternion instance, ProtoReader source)
        {
            if (instance == null) { instance = new Quaternion(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.x = source.ReadSingle(); break;
                    case 2: instance.y = source.ReadSingle(); break;
                    case 3: instance.z = source.ReadSingle(); break;
                    case 4: instance.w = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(Quit value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Quit)) ThrowUnexpectedSubtype(typeof(Quit), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Quit Read(Quit instance, ProtoReader source)
        {
            if (instance == null) { instance = new Quit(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(Ray value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Ray)) ThrowUnexpectedSubtype(typeof(Ray), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Ray Read(Ray instance, ProtoReader source)
        {
            if (instance == null) { instance = new Ray(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(RayResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RayResult)) ThrowUnexpectedSubtype(typeof(RayResult), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RayResult Read(RayResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new RayResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Group is the only field, fixed-width through PutFixed.
        /// </summary>
        private static void Write(RefuseInviteOrRetractJoinRequest value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RefuseInviteOrRetractJoinRequest)) ThrowUnexpectedSubtype(typeof(RefuseInviteOrRetractJoinRequest), value.GetType());
            PutFixed(1, value.Group, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RefuseInviteOrRetractJoinRequest Read(RefuseInviteOrRetractJoinRequest instance, ProtoReader source)
        {
            if (instance == null) { instance = new RefuseInviteOrRetractJoinRequest(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.Group = source.ReadUInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// object_id is written even when zero.
        /// </summary>
        private static void Write(RemoveBoat value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RemoveBoat)) ThrowUnexpectedSubtype(typeof(RemoveBoat), value.GetType());
            Put(1, value.object_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RemoveBoat Read(RemoveBoat instance, ProtoReader source)
        {
            if (instance == null) { instance = new RemoveBoat(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.object_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(RemoveFriend value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RemoveFriend)) ThrowUnexpectedSubtype(typeof(RemoveFriend), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RemoveFriend Read(RemoveFriend instance, ProtoReader source)
        {
            if (instance == null) { instance = new RemoveFriend(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Each item goes out as a field-1 record, so the full Item, optional fields included, is
        /// sent.
        /// </summary>
        private static void Write(RemoveInventory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RemoveInventory)) ThrowUnexpectedSubtype(typeof(RemoveInventory), value.GetType());
            if (value.items != null) foreach (var v in value.items) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RemoveInventory Read(RemoveInventory instance, ProtoReader source)
        {
            if (instance == null) { instance = new RemoveInventory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: do instance.items.Add(Sub((Item)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// object_id is written even when zero.
        /// </summary>
        private static void Write(RemoveObject value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RemoveObject)) ThrowUnexpectedSubtype(typeof(RemoveObject), value.GetType());
            Put(1, value.object_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RemoveObject Read(RemoveObject instance, ProtoReader source)
        {
            if (instance == null) { instance = new RemoveObject(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.object_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// type goes through WriteEnum with Ocean.Data.ResourceType.Type; amount always goes out.
        /// </summary>
        private static void Write(Resource value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Resource)) ThrowUnexpectedSubtype(typeof(Resource), value.GetType());
            WriteEnum(1, value.type, source);
            Put(2, value.amount, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Resource Read(Resource instance, ProtoReader source)
        {
            if (instance == null) { instance = new Resource(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.type = ReadEnum<Ocean.Data.ResourceType.Type>(source); break;
                    case 2: instance.amount = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// types are written one WriteEnum call per element, each checked against
        /// ResourceType.Type; values follow as an unpacked list on field 2, and the two lists are
        /// written independently.
        /// </summary>
        private static void Write(Resources value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Resources)) ThrowUnexpectedSubtype(typeof(Resources), value.GetType());
            if (value.types != null) foreach (var v in value.types) { WriteEnum(1, v, source); }
            if (value.values != null) foreach (var v in value.values) { Put(2, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Resources Read(Resources instance, ProtoReader source)
        {
            if (instance == null) { instance = new Resources(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Every enum element, packed or not, still passes through ReadEnum, so one
                    // undefined number fails the whole message.
                    case 1: ReadRepeated(source, instance.types, r => ReadEnum<Ocean.Data.ResourceType.Type>(r), WireType.Variant); break;
                    // values are read as signed int32, so negative entries come back intact.
                    case 2: ReadRepeated(source, instance.values, r => r.ReadInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id always goes out; talent_indexes is an unpacked list on field 2.
        /// </summary>
        private static void Write(RespecTalents value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RespecTalents)) ThrowUnexpectedSubtype(typeof(RespecTalents), value.GetType());
            Put(1, value.crew_member_id, source);
            if (value.talent_indexes != null) foreach (var v in value.talent_indexes) { Put(2, v, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RespecTalents Read(RespecTalents instance, ProtoReader source)
        {
            if (instance == null) { instance = new RespecTalents(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    case 2: ReadRepeated(source, instance.talent_indexes, r => r.ReadUInt32(), WireType.Variant); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// rope_id and destroy_frame are both unconditional.
        /// </summary>
        private static void Write(RopeDestroyed value, ProtoWriter source)
        {
            if (value.GetType() != typeof(RopeDestroyed)) ThrowUnexpectedSubtype(typeof(RopeDestroyed), value.GetType());
            Put(1, value.rope_id, source);
            Put(2, value.destroy_frame, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static RopeDestroyed Read(RopeDestroyed instance, ProtoReader source)
        {
            if (instance == null) { instance = new RopeDestroyed(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.rope_id = source.ReadUInt32(); break;
                    case 2: instance.destroy_frame = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// item_id and perk_index are both unconditional.
        /// </summary>
        private static void Write(SalvagePerk value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SalvagePerk)) ThrowUnexpectedSubtype(typeof(SalvagePerk), value.GetType());
            Put(1, value.item_id, source);
            Put(2, value.perk_index, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SalvagePerk Read(SalvagePerk instance, ProtoReader source)
        {
            if (instance == null) { instance = new SalvagePerk(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.item_id = source.ReadUInt32(); break;
                    case 2: instance.perk_index = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(SalvageResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SalvageResult)) ThrowUnexpectedSubtype(typeof(SalvageResult), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SalvageResult Read(SalvageResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new SalvageResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(ScheduleServerMaintenance value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ScheduleServerMaintenance)) ThrowUnexpectedSubtype(typeof(ScheduleServerMaintenance), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ScheduleServerMaintenance Read(ScheduleServerMaintenance instance, ProtoReader source)
        {
            if (instance == null) { instance = new ScheduleServerMaintenance(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// player_id and index are both unconditional.
        /// </summary>
        private static void Write(SelectedWeapon value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SelectedWeapon)) ThrowUnexpectedSubtype(typeof(SelectedWeapon), value.GetType());
            Put(1, value.player_id, source);
            Put(2, value.index, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SelectedWeapon Read(SelectedWeapon instance, ProtoReader source)
        {
            if (instance == null) { instance = new SelectedWeapon(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.player_id = source.ReadUInt32(); break;
                    case 2: instance.index = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// client_id, team, infamy and clock_offset always go out; username is skipped when null.
        /// </summary>
        private static void Write(Self value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Self)) ThrowUnexpectedSubtype(typeof(Self), value.GetType());
            Put(1, value.client_id, source);
            if (value.username != null) { Put(2, value.username, source); }
            Put(3, value.team, source);
            Put(4, value.infamy, source);
            Put(5, value.clock_offset, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Self Read(Self instance, ProtoReader source)
        {
            if (instance == null) { instance = new Self(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.client_id = source.ReadUInt32(); break;
                    case 2: instance.username = source.ReadString(); break;
                    case 3: instance.team = source.ReadUInt32(); break;
                    case 4: instance.infamy = source.ReadUInt32(); break;
                    // clock_offset is read as signed 64-bit, so a negative offset round-trips.
                    case 5: instance.clock_offset = source.ReadInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// transient_id is written even when zero.
        /// </summary>
        private static void Write(SellItem value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SellItem)) ThrowUnexpectedSubtype(typeof(SellItem), value.GetType());
            Put(1, value.transient_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SellItem Read(SellItem instance, ProtoReader source)
        {
            if (instance == null) { instance = new SellItem(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.transient_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(SequenceUpdate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SequenceUpdate)) ThrowUnexpectedSubtype(typeof(SequenceUpdate), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SequenceUpdate Read(SequenceUpdate instance, ProtoReader source)
        {
            if (instance == null) { instance = new SequenceUpdate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// message_id is skipped when null; the two frame ids always go out; estimated_downtime
        /// depends on its Specified flag.
        /// </summary>
        private static void Write(ServerMaintenance value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ServerMaintenance)) ThrowUnexpectedSubtype(typeof(ServerMaintenance), value.GetType());
            if (value.message_id != null) { Put(1, value.message_id, source); }
            Put(2, value.shutdown_frame_id, source);
            Put(3, value.lockdown_frame_id, source);
            if (value.estimated_downtimeSpecified) { Put(4, value.estimated_downtime, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ServerMaintenance Read(ServerMaintenance instance, ProtoReader source)
        {
            if (instance == null) { instance = new ServerMaintenance(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.message_id = source.ReadString(); break;
                    case 2: instance.shutdown_frame_id = source.ReadUInt32(); break;
                    case 3: instance.lockdown_frame_id = source.ReadUInt32(); break;
                    case 4: instance.estimated_downtime = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// reason goes through WriteEnum with SessionEnded.Reason.
        /// </summary>
        private static void Write(SessionEnded value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SessionEnded)) ThrowUnexpectedSubtype(typeof(SessionEnded), value.GetType());
            WriteEnum(1, value.reason, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SessionEnded Read(SessionEnded instance, ProtoReader source)
        {
            if (instance == null) { instance = new SessionEnded(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.reason = ReadEnum<SessionEnded.Reason>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(SetGroupMemberFlags value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SetGroupMemberFlags)) ThrowUnexpectedSubtype(typeof(SetGroupMemberFlags), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SetGroupMemberFlags Read(SetGroupMemberFlags instance, ProtoReader source)
        {
            if (instance == null) { instance = new SetGroupMemberFlags(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// properties is nested on field 1 and skipped when null.
        /// </summary>
        private static void Write(SetGuildProperties value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SetGuildProperties)) ThrowUnexpectedSubtype(typeof(SetGuildProperties), value.GetType());
            if (value.properties != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(value.properties, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SetGuildProperties Read(SetGuildProperties instance, ProtoReader source)
        {
            if (instance == null) { instance = new SetGuildProperties(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.properties = Sub(instance.properties, Read, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// name is skipped when null.
        /// </summary>
        private static void Write(SetName value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SetName)) ThrowUnexpectedSubtype(typeof(SetName), value.GetType());
            if (value.name != null) { Put(1, value.name, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SetName Read(SetName instance, ProtoReader source)
        {
            if (instance == null) { instance = new SetName(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.name = source.ReadString(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// success is written even when false, as 0x08 0x00.
        /// </summary>
        private static void Write(SetNameResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SetNameResult)) ThrowUnexpectedSubtype(typeof(SetNameResult), value.GetType());
            Put(1, value.success, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SetNameResult Read(SetNameResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new SetNameResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.success = source.ReadBoolean(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(SetOpenDatabaseConnections value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SetOpenDatabaseConnections)) ThrowUnexpectedSubtype(typeof(SetOpenDatabaseConnections), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SetOpenDatabaseConnections Read(SetOpenDatabaseConnections instance, ProtoReader source)
        {
            if (instance == null) { instance = new SetOpenDatabaseConnections(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(ShareItem value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShareItem)) ThrowUnexpectedSubtype(typeof(ShareItem), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShareItem Read(ShareItem instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShareItem(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// ship_id always goes out; source_player depends on its Specified flag.
        /// </summary>
        private static void Write(ShipDeath value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShipDeath)) ThrowUnexpectedSubtype(typeof(ShipDeath), value.GetType());
            Put(1, value.ship_id, source);
            if (value.source_playerSpecified) { Put(2, value.source_player, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShipDeath Read(ShipDeath instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShipDeath(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.ship_id = source.ReadUInt32(); break;
                    case 2: instance.source_player = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(ShipPhysUpdate value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShipPhysUpdate)) ThrowUnexpectedSubtype(typeof(ShipPhysUpdate), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShipPhysUpdate Read(ShipPhysUpdate instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShipPhysUpdate(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Six fields, all unconditional; speed, agility and the two turret velocities are read
        /// back with ReadSingle.
        /// </summary>
        private static void Write(ShipStatsData value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShipStatsData)) ThrowUnexpectedSubtype(typeof(ShipStatsData), value.GetType());
            Put(1, value.id, source);
            Put(2, value.speed, source);
            Put(3, value.agility, source);
            Put(4, value.hp, source);
            Put(5, value.turret_angular_velocity, source);
            Put(6, value.max_turret_angular_velocity, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShipStatsData Read(ShipStatsData instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShipStatsData(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    case 2: instance.speed = source.ReadSingle(); break;
                    case 3: instance.agility = source.ReadSingle(); break;
                    case 4: instance.hp = source.ReadUInt32(); break;
                    case 5: instance.turret_angular_velocity = source.ReadSingle(); break;
                    case 6: instance.max_turret_angular_velocity = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// id, expiration_time and the two booleans always go out; items are field-2 records of
        /// ShopItem.
        /// </summary>
        private static void Write(Shop value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Shop)) ThrowUnexpectedSubtype(typeof(Shop), value.GetType());
            Put(1, value.id, source);
            if (value.items != null) foreach (var v in value.items) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(v, Write, source); }
            Put(3, value.expiration_time, source);
            Put(4, value.free_shop_available, source);
            Put(5, value.seen, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Shop Read(Shop instance, ProtoReader source)
        {
            if (instance == null) { instance = new Shop(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.id = source.ReadUInt32(); break;
                    // Items are read until a header other than field 2 appears, each as a new
                    // ShopItem.
                    case 2: do instance.items.Add(Sub((ShopItem)null, Read, source)); while (source.TryReadFieldHeader(2)); break;
                    case 3: instance.expiration_time = source.ReadUInt32(); break;
                    case 4: instance.free_shop_available = source.ReadBoolean(); break;
                    case 5: instance.seen = source.ReadBoolean(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// type and state always go out, state through WriteEnum with ShopItem.State; price is a
        /// list of Resource records on field 2.
        /// </summary>
        private static void Write(ShopItem value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShopItem)) ThrowUnexpectedSubtype(typeof(ShopItem), value.GetType());
            Put(1, value.type, source);
            if (value.price != null) foreach (var v in value.price) { ProtoWriter.WriteFieldHeader(2, WireType.String, source); Sub(v, Write, source); }
            WriteEnum(3, value.state, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShopItem Read(ShopItem instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShopItem(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.type = source.ReadUInt32(); break;
                    // Each price entry is read by Read(Resource), whose type field is itself an
                    // enum check.
                    case 2: do instance.price.Add(Sub((Resource)null, Read, source)); while (source.TryReadFieldHeader(2)); break;
                    case 3: instance.state = ReadEnum<ShopItem.State>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(ShopSeen value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShopSeen)) ThrowUnexpectedSubtype(typeof(ShopSeen), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShopSeen Read(ShopSeen instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShopSeen(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(ShowMap value, ProtoWriter source)
        {
            if (value.GetType() != typeof(ShowMap)) ThrowUnexpectedSubtype(typeof(ShowMap), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static ShowMap Read(ShowMap instance, ProtoReader source)
        {
            if (instance == null) { instance = new ShowMap(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// mode goes through WriteEnum with SimulationMode.SimMode.
        /// </summary>
        private static void Write(SimulationMode value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SimulationMode)) ThrowUnexpectedSubtype(typeof(SimulationMode), value.GetType());
            WriteEnum(1, value.mode, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SimulationMode Read(SimulationMode instance, ProtoReader source)
        {
            if (instance == null) { instance = new SimulationMode(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.mode = ReadEnum<SimulationMode.SimMode>(source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Six scalars always go out; effects follow as field-7 records of SkillEffect.
        /// </summary>
        private static void Write(SkillData value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SkillData)) ThrowUnexpectedSubtype(typeof(SkillData), value.GetType());
            Put(1, value.player_id, source);
            Put(2, value.index, source);
            Put(3, value.item_type_id, source);
            Put(4, value.max_range, source);
            Put(5, value.projectile_count, source);
            Put(6, value.value, source);
            if (value.effects != null) foreach (var v in value.effects) { ProtoWriter.WriteFieldHeader(7, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SkillData Read(SkillData instance, ProtoReader source)
        {
            if (instance == null) { instance = new SkillData(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.player_id = source.ReadUInt32(); break;
                    case 2: instance.index = source.ReadUInt32(); break;
                    case 3: instance.item_type_id = source.ReadUInt32(); break;
                    case 4: instance.max_range = source.ReadSingle(); break;
                    case 5: instance.projectile_count = source.ReadUInt32(); break;
                    case 6: instance.value = source.ReadSingle(); break;
                    // Effects are appended as new SkillEffect objects in wire order.
                    case 7: do instance.effects.Add(Sub((SkillEffect)null, Read, source)); while (source.TryReadFieldHeader(7)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// effect_id and value are both unconditional; value is read back with ReadSingle.
        /// </summary>
        private static void Write(SkillEffect value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SkillEffect)) ThrowUnexpectedSubtype(typeof(SkillEffect), value.GetType());
            Put(1, value.effect_id, source);
            Put(2, value.value, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SkillEffect Read(SkillEffect instance, ProtoReader source)
        {
            if (instance == null) { instance = new SkillEffect(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.effect_id = source.ReadUInt32(); break;
                    case 2: instance.value = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// target_id and source_id are both unconditional.
        /// </summary>
        private static void Write(SlotPerk value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SlotPerk)) ThrowUnexpectedSubtype(typeof(SlotPerk), value.GetType());
            Put(1, value.target_id, source);
            Put(2, value.source_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SlotPerk Read(SlotPerk instance, ProtoReader source)
        {
            if (instance == null) { instance = new SlotPerk(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.target_id = source.ReadUInt32(); break;
                    case 2: instance.source_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(SlotResult value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SlotResult)) ThrowUnexpectedSubtype(typeof(SlotResult), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SlotResult Read(SlotResult instance, ProtoReader source)
        {
            if (instance == null) { instance = new SlotResult(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// frame and duration are both unconditional.
        /// </summary>
        private static void Write(Stun value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Stun)) ThrowUnexpectedSubtype(typeof(Stun), value.GetType());
            Put(1, value.frame, source);
            Put(2, value.duration, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Stun Read(Stun instance, ProtoReader source)
        {
            if (instance == null) { instance = new Stun(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.frame = source.ReadUInt32(); break;
                    case 2: instance.duration = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// transient_id_a and transient_id_b are both unconditional.
        /// </summary>
        private static void Write(SwapItems value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SwapItems)) ThrowUnexpectedSubtype(typeof(SwapItems), value.GetType());
            Put(1, value.transient_id_a, source);
            Put(2, value.transient_id_b, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SwapItems Read(SwapItems instance, ProtoReader source)
        {
            if (instance == null) { instance = new SwapItems(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.transient_id_a = source.ReadUInt32(); break;
                    case 2: instance.transient_id_b = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// frame always goes out; ship_phys_update is raw bytes, skipped when null.
        /// </summary>
        private static void Write(SyncPhys value, ProtoWriter source)
        {
            if (value.GetType() != typeof(SyncPhys)) ThrowUnexpectedSubtype(typeof(SyncPhys), value.GetType());
            Put(1, value.frame, source);
            if (value.ship_phys_update != null) { Put(2, value.ship_phys_update, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static SyncPhys Read(SyncPhys instance, ProtoReader source)
        {
            if (instance == null) { instance = new SyncPhys(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.frame = source.ReadUInt32(); break;
                    // ship_phys_update is a new array each time; a second field 2 replaces it.
                    case 2: instance.ship_phys_update = ProtoReader.AppendBytes(null, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id and finishes_at are both unconditional.
        /// </summary>
        private static void Write(TalentsRespeccing value, ProtoWriter source)
        {
            if (value.GetType() != typeof(TalentsRespeccing)) ThrowUnexpectedSubtype(typeof(TalentsRespeccing), value.GetType());
            Put(1, value.crew_member_id, source);
            Put(2, value.finishes_at, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static TalentsRespeccing Read(TalentsRespeccing instance, ProtoReader source)
        {
            if (instance == null) { instance = new TalentsRespeccing(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    case 2: instance.finishes_at = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// client_time always goes out; server_time only when server_timeSpecified is set.
        /// </summary>
        private static void Write(TimeSync value, ProtoWriter source)
        {
            if (value.GetType() != typeof(TimeSync)) ThrowUnexpectedSubtype(typeof(TimeSync), value.GetType());
            Put(1, value.client_time, source);
            if (value.server_timeSpecified) { Put(2, value.server_time, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static TimeSync Read(TimeSync instance, ProtoReader source)
        {
            if (instance == null) { instance = new TimeSync(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Both times are read as signed 64-bit values.
                    case 1: instance.client_time = source.ReadInt64(); break;
                    case 2: instance.server_time = source.ReadInt64(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// crew_member_id is written even when zero.
        /// </summary>
        private static void Write(TrainCrew value, ProtoWriter source)
        {
            if (value.GetType() != typeof(TrainCrew)) ThrowUnexpectedSubtype(typeof(TrainCrew), value.GetType());
            Put(1, value.crew_member_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static TrainCrew Read(TrainCrew instance, ProtoReader source)
        {
            if (instance == null) { instance = new TrainCrew(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.crew_member_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// No known fields.
        /// </summary>
        private static void Write(UpdateFriends value, ProtoWriter source)
        {
            if (value.GetType() != typeof(UpdateFriends)) ThrowUnexpectedSubtype(typeof(UpdateFriends), value.GetType());
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static UpdateFriends Read(UpdateFriends instance, ProtoReader source)
        {
            if (instance == null) { instance = new UpdateFriends(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Each item goes out as a field-1 record of Item.
        /// </summary>
        private static void Write(UpdateInventory value, ProtoWriter source)
        {
            if (value.GetType() != typeof(UpdateInventory)) ThrowUnexpectedSubtype(typeof(UpdateInventory), value.GetType());
            if (value.items != null) foreach (var v in value.items) { ProtoWriter.WriteFieldHeader(1, WireType.String, source); Sub(v, Write, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static UpdateInventory Read(UpdateInventory instance, ProtoReader source)
        {
            if (instance == null) { instance = new UpdateInventory(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: do instance.items.Add(Sub((Item)null, Read, source)); while (source.TryReadFieldHeader(1)); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// transient_id is written even when zero.
        /// </summary>
        private static void Write(UpgradeShip value, ProtoWriter source)
        {
            if (value.GetType() != typeof(UpgradeShip)) ThrowUnexpectedSubtype(typeof(UpgradeShip), value.GetType());
            Put(1, value.transient_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static UpgradeShip Read(UpgradeShip instance, ProtoReader source)
        {
            if (instance == null) { instance = new UpgradeShip(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.transient_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// is_available is written even when false.
        /// </summary>
        private static void Write(UserNameAvailability value, ProtoWriter source)
        {
            if (value.GetType() != typeof(UserNameAvailability)) ThrowUnexpectedSubtype(typeof(UserNameAvailability), value.GetType());
            Put(1, value.is_available, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static UserNameAvailability Read(UserNameAvailability instance, ProtoReader source)
        {
            if (instance == null) { instance = new UserNameAvailability(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.is_available = source.ReadBoolean(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// x and y always go out; each is read with ReadSingle, so as floats a Vector2 costs ten
        /// bytes even at zero.
        /// </summary>
        private static void Write(Vector2 value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Vector2)) ThrowUnexpectedSubtype(typeof(Vector2), value.GetType());
            Put(1, value.x, source);
            Put(2, value.y, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Vector2 Read(Vector2 instance, ProtoReader source)
        {
            if (instance == null) { instance = new Vector2(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.x = source.ReadSingle(); break;
                    case 2: instance.y = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// x, y and z always go out; as floats that is fifteen bytes even at the origin.
        /// </summary>
        private static void Write(Vector3 value, ProtoWriter source)
        {
            if (value.GetType() != typeof(Vector3)) ThrowUnexpectedSubtype(typeof(Vector3), value.GetType());
            Put(1, value.x, source);
            Put(2, value.y, source);
            Put(3, value.z, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static Vector3 Read(Vector3 instance, ProtoReader source)
        {
            if (instance == null) { instance = new Vector3(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.x = source.ReadSingle(); break;
                    case 2: instance.y = source.ReadSingle(); break;
                    case 3: instance.z = source.ReadSingle(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// ship_id and timestamp always go out; ship_phys_update is raw bytes guarded by its
        /// Specified flag rather than a null test.
        /// </summary>
        private static void Write(VisibilityGained value, ProtoWriter source)
        {
            if (value.GetType() != typeof(VisibilityGained)) ThrowUnexpectedSubtype(typeof(VisibilityGained), value.GetType());
            Put(1, value.ship_id, source);
            Put(2, value.timestamp, source);
            if (value.ship_phys_updateSpecified) { Put(3, value.ship_phys_update, source); }
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static VisibilityGained Read(VisibilityGained instance, ProtoReader source)
        {
            if (instance == null) { instance = new VisibilityGained(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.ship_id = source.ReadUInt32(); break;
                    case 2: instance.timestamp = source.ReadUInt32(); break;
                    // The bytes are a new array from AppendBytes, replaced if field 3 repeats.
                    case 3: instance.ship_phys_update = ProtoReader.AppendBytes(null, source); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
        /// <summary>
        /// ship_id is written even when zero.
        /// </summary>
        private static void Write(VisibilityLost value, ProtoWriter source)
        {
            if (value.GetType() != typeof(VisibilityLost)) ThrowUnexpectedSubtype(typeof(VisibilityLost), value.GetType());
            Put(1, value.ship_id, source);
            ProtoWriter.AppendExtensionData(value, source);
        }
        private static VisibilityLost Read(VisibilityLost instance, ProtoReader source)
        {
            if (instance == null) { instance = new VisibilityLost(); ProtoReader.NoteObject(instance, source); }
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1: instance.ship_id = source.ReadUInt32(); break;
                    default: source.AppendExtensionData(instance); break;
                }
            }
            return instance;
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
