#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Ocean.Proto
{

    public sealed partial class Serializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads a Claim: field 1 goes to Group, field 2 to messagesequence and field 3 to item_id.
        /// Passing null makes a new instance; passing an existing one merges the incoming fields
        /// into it, overwriting only those present.
        /// </summary>
        private static Claim Read(Claim instance, ProtoBuf.ProtoReader source)
        {
            // num holds the current field number, and the loop reads header after header until
            // none remain.
            int num;
            // ReadFieldHeader returns zero at the end of the message or sub-item, which ends the
            // loop. A field that appears twice overwrites the earlier value, so the last one wins.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                // u is scratch space shared by cases 2 and 3, both of which read a uint.
                uint u;
                switch (num)
                {
                    case 1:
                        // The instance is created lazily on the first field and registered with
                        // NoteObject before any field is assigned, so the reader can resolve
                        // references to it while it is still being filled.
                        if (instance == null) {
                            instance = new Claim();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadUInt64 decodes according to the wire type from the header, so this
                        // accepts Group whether it was sent as varint or Fixed64.
                        instance.Group = source.ReadUInt64();
                        // continue goes straight back to the while header, which here behaves the
                        // same as breaking out of the switch.
                        continue;
                    case 2:
                        if (instance == null) {
                            instance = new Claim();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // As a worked case, a messagesequence of 300 arrives as the two varint
                        // bytes 0xAC 0x02 and decodes back to 300.
                        u = source.ReadUInt32();
                        instance.messagesequence = u;
                        continue;
                    case 3:
                        if (instance == null) {
                            instance = new Claim();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        u = source.ReadUInt32();
                        instance.item_id = u;
                        continue;
                    default:
                        if (instance == null) {
                            instance = new Claim();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Unknown field numbers are kept as extension data rather than skipped, so
                        // a message from a newer peer keeps those fields when it is written back
                        // out.
                        source.AppendExtensionData(instance);
                        continue;
                }
            }
            // An empty message still yields a fresh default instance, so callers never get null
            // back from a read.
            if (instance == null) {
                instance = new Claim();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes the Claim opcode; 111 is below 128, so after the header it fits in one varint
        /// byte.
        /// </summary>
        private static void Write(Claim.Opcode value, ProtoBuf.ProtoWriter source)
        {
            // An opcode goes out as field 1 carrying a fixed number; the number, not the enum's
            // own value, is what the peer sees, so both sides must keep the same mapping.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case Claim.Opcode.OPCODE:
                    ProtoBuf.ProtoWriter.WriteInt32(111, source);
                    break;
                default:
                    // A value outside the listed cases throws rather than writing an unknown
                    // number.
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// The incoming value is only a placeholder: a match replaces it, and any other number
        /// throws before the return is reached.
        /// </summary>
        private static Claim.Opcode Read(Claim.Opcode value, ProtoBuf.ProtoReader source)
        {
            // The numeric opcode is mapped back to the enum; any other number throws, so an
            // unknown opcode fails the read instead of yielding a default.
            var val = source.ReadInt32();
            switch (val)
            {
                case 111: value = Claim.Opcode.OPCODE; break;
                default: source.ThrowEnumException(typeof(Claim.Opcode), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes ClaimAchievementReward as id in field 1 and tier in field 2, both as varints and
        /// both even when zero. For example, id 5 with tier 0 gives the four bytes 0x08 0x05 0x10
        /// 0x00, ahead of any extension data.
        /// </summary>
        private static void Write(ClaimAchievementReward value, ProtoBuf.ProtoWriter source)
        {
            // Only the exact type is written; a derived instance would have its extra members
            // silently lost, so it throws instead.
            if ((((object)value).GetType() != typeof(ClaimAchievementReward))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ClaimAchievementReward), ((object)value).GetType());
            // Each value is copied into a local before its header goes out, and the order is field
            // 1 then field 2.
            uint vid = value.id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vid, source);
            uint vtier = value.tier;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vtier, source);
            // Unknown fields kept from an earlier read go out after the known fields, which makes
            // a read-then-write round trip preserve them.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads ClaimAchievementReward: field 1 fills id, field 2 fills tier, and anything else is
        /// kept as extension data. Passing null yields a new instance, while a non-null one is
        /// filled in place.
        /// </summary>
        private static ClaimAchievementReward Read(ClaimAchievementReward instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                uint u;
                switch (num)
                {
                    case 1:
                        if (instance == null) {
                            instance = new ClaimAchievementReward();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The value is also kept in u, which is not read afterwards; only the
                        // assignment to id matters.
                        instance.id = u = source.ReadUInt32();
                        continue;
                    case 2:
                        if (instance == null) {
                            instance = new ClaimAchievementReward();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        u = source.ReadUInt32();
                        instance.tier = u;
                        continue;
                    default:
                        if (instance == null) {
                            instance = new ClaimAchievementReward();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        continue;
                }
            }
            if (instance == null) {
                instance = new ClaimAchievementReward();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes opcode 90, which fits in a single varint byte after the field 1 header.
        /// </summary>
        private static void Write(ClaimAchievementReward.Opcode value, ProtoBuf.ProtoWriter source)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case ClaimAchievementReward.Opcode.OPCODE:
                    ProtoBuf.ProtoWriter.WriteInt32(90, source);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// This is the reverse of the write above: only 90 maps back to OPCODE.
        /// </summary>
        private static ClaimAchievementReward.Opcode Read(ClaimAchievementReward.Opcode value, ProtoBuf.ProtoReader source)
        {
            var val = source.ReadInt32();
            switch (val)
            {
                case 90: value = ClaimAchievementReward.Opcode.OPCODE; break;
                default: source.ThrowEnumException(typeof(ClaimAchievementReward.Opcode), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes ClaimOfferFailed as Group in field 1 and messagesequence in field 2. A Group of 1
        /// still takes eight bytes after its header, while a messagesequence of 1 takes one.
        /// </summary>
        private static void Write(ClaimOfferFailed value, ProtoBuf.ProtoWriter source)
        {
            if ((((object)value).GetType() != typeof(ClaimOfferFailed))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ClaimOfferFailed), ((object)value).GetType());
            ulong vGroup = value.Group;
            // Group is sent as Fixed64, eight bytes regardless of value, unlike the varint fields
            // beside it. A peer must use the same wire type for field 1.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed64, source);
            ProtoBuf.ProtoWriter.WriteUInt64(vGroup, source);
            uint vmessagesequence = value.messagesequence;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vmessagesequence, source);
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads ClaimOfferFailed using the same field mapping as the write. Unknown fields go to
        /// extension data, and the result is never null.
        /// </summary>
        private static ClaimOfferFailed Read(ClaimOfferFailed instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Each case body sits in braces so its local u has its own scope, which lets
                    // case 1 declare u as a ulong and case 2 as a uint.
                    case 1:
                        {
                            if (instance == null) {
                                instance = new ClaimOfferFailed();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            ulong u = source.ReadUInt64();
                            instance.Group = u;
                            // break leaves the switch and returns to the while loop for the next
                            // header.
                            break;
                        }
                    case 2:
                        {
                            if (instance == null) {
                                instance = new ClaimOfferFailed();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.messagesequence = u;
                            break;
                        }
                    default:
                        if (instance == null) {
                            instance = new ClaimOfferFailed();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // For an empty payload this yields an instance with Group 0 and messagesequence 0.
            if (instance == null) {
                instance = new ClaimOfferFailed();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes opcode 178; because it is 128 or more, it needs two varint bytes, 0xB2 0x01.
        /// </summary>
        private static void Write(ClaimOfferFailed.Opcode value, ProtoBuf.ProtoWriter source)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case ClaimOfferFailed.Opcode.OPCODE:
                    ProtoBuf.ProtoWriter.WriteInt32(178, source);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// Only 178 maps back to OPCODE, and every other number throws.
        /// </summary>
        private static ClaimOfferFailed.Opcode Read(ClaimOfferFailed.Opcode value, ProtoBuf.ProtoReader source)
        {
            var val = source.ReadInt32();
            switch (val)
            {
                case 178: value = ClaimOfferFailed.Opcode.OPCODE; break;
                default: source.ThrowEnumException(typeof(ClaimOfferFailed.Opcode), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes ClearSkills after the same exact-type check the other writers use.
        /// </summary>
        private static void Write(ClearSkills value, ProtoBuf.ProtoWriter source)
        {
            if ((((object)value).GetType() != typeof(ClearSkills))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ClearSkills), ((object)value).GetType());
            // This message has no fields of its own; only retained unknown fields are written, so
            // an empty instance produces zero bytes.
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads ClearSkills; with no numbered cases, every field lands in default, and the
        /// returned instance is never null.
        /// </summary>
        private static ClearSkills Read(ClearSkills instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Every field is unknown here, so all of them are kept as extension data.
                    default:
                        if (instance == null) {
                            instance = new ClearSkills();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null) {
                instance = new ClearSkills();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes opcode 84 as one varint byte after the field 1 header.
        /// </summary>
        private static void Write(ClearSkills.Opcode value, ProtoBuf.ProtoWriter source)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case ClearSkills.Opcode.OPCODE:
                    ProtoBuf.ProtoWriter.WriteInt32(84, source);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// Only 84 maps back to OPCODE.
        /// </summary>
        private static ClearSkills.Opcode Read(ClearSkills.Opcode value, ProtoBuf.ProtoReader source)
        {
            var val = source.ReadInt32();
            switch (val)
            {
                case 84: value = ClearSkills.Opcode.OPCODE; break;
                default: source.ThrowEnumException(typeof(ClearSkills.Opcode), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes CombatState as frame_id in field 1 and the state flag in field 2, both as varints
        /// and both always emitted.
        /// </summary>
        private static void Write(CombatState value, ProtoBuf.ProtoWriter source)
        {
            if ((((object)value).GetType() != typeof(CombatState))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(CombatState), ((object)value).GetType());
            uint vframe_id = value.frame_id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vframe_id, source);
            bool vstate = value.state;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source);
            // The bool goes out as a varint of 0 or 1.
            ProtoBuf.ProtoWriter.WriteBoolean(vstate, source);
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads CombatState: case 1 fills frame_id and case 2 fills state. If either field
        /// repeats, the last value read wins.
        /// </summary>
        private static CombatState Read(CombatState instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (instance == null) {
                                instance = new CombatState();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.frame_id = u;
                            break;
                        }
                    case 2:
                        {
                            if (instance == null) {
                                instance = new CombatState();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            // ReadBoolean reads back the varint that WriteBoolean emits in the
                            // writer above.
                            bool u = source.ReadBoolean();
                            instance.state = u;
                            break;
                        }
                    default:
                        if (instance == null) {
                            instance = new CombatState();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // An empty payload gives frame_id 0 and state false.
            if (instance == null) {
                instance = new CombatState();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes opcode 44 as one varint byte.
        /// </summary>
        private static void Write(CombatState.Opcode value, ProtoBuf.ProtoWriter source)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case CombatState.Opcode.OPCODE:
                    ProtoBuf.ProtoWriter.WriteInt32(44, source);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// Only 44 maps back to OPCODE.
        /// </summary>
        private static CombatState.Opcode Read(CombatState.Opcode value, ProtoBuf.ProtoReader source)
        {
            var val = source.ReadInt32();
            switch (val)
            {
                case 44: value = CombatState.Opcode.OPCODE; break;
                default: source.ThrowEnumException(typeof(CombatState.Opcode), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes a Constants member. The varint grows with the number: PLAYER_TYPE_UNSET's 4 takes
        /// one byte, MAX_FRAME_SIZE's 16384 takes three, and SPECIALIST_OFFER's 3000000 takes four.
        /// </summary>
        private static void Write(Constants value, ProtoBuf.ProtoWriter source)
        {
            // Each constant is written as its listed number under field 1; the numbers are part of
            // the wire contract and must match the Read mapping below.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case Constants.MAX_FRAME_SIZE:
                    ProtoBuf.ProtoWriter.WriteInt32(16384, source);
                    break;
                case Constants.PLAYER_TYPE_UNSET:
                    ProtoBuf.ProtoWriter.WriteInt32(4, source);
                    break;
                case Constants.PLAYER_TYPE_TRIPLE_THREAT:
                    ProtoBuf.ProtoWriter.WriteInt32(8, source);
                    break;
                case Constants.PLAYER_TYPE_GUNNER:
                    ProtoBuf.ProtoWriter.WriteInt32(21, source);
                    break;
                case Constants.PLAYER_TYPE_COUNT:
                    ProtoBuf.ProtoWriter.WriteInt32(3, source);
                    break;
                case Constants.SPECIALIST_IDLE_DAILY:
                    ProtoBuf.ProtoWriter.WriteInt32(2, source);
                    break;
                case Constants.SPECIALIST_ACTIVE_DAILY:
                    ProtoBuf.ProtoWriter.WriteInt32(16, source);
                    break;
                case Constants.SPECIALIST_AD_MULTIPLIER:
                    ProtoBuf.ProtoWriter.WriteInt32(30, source);
                    break;
                case Constants.SPECIALIST_SUBSCRIPTION:
                    ProtoBuf.ProtoWriter.WriteInt32(33333, source);
                    break;
                case Constants.SPECIALIST_AD:
                    ProtoBuf.ProtoWriter.WriteInt32(50000, source);
                    break;
                case Constants.SPECIALIST_OFFER:
                    ProtoBuf.ProtoWriter.WriteInt32(3000000, source);
                    break;
                case Constants.SPECIALIST_ACHIEVEMENT:
                    ProtoBuf.ProtoWriter.WriteInt32(20, source);
                    break;
                case Constants.PLAYER_START_HIGHRISE_TEAM_SIZES:
                    ProtoBuf.ProtoWriter.WriteInt32(15, source);
                    break;
                case Constants.PLAYER_START_HIGHRISE_XP:
                    ProtoBuf.ProtoWriter.WriteInt32(1500, source);
                    break;
                case Constants.PLAYER_START_BOUNTY_STAGE:
                    ProtoBuf.ProtoWriter.WriteInt32(86400, source);
                    break;
                case Constants.PLAYER_START_BOUNTY_STAT_STAGE:
                    ProtoBuf.ProtoWriter.WriteInt32(24301, source);
                    break;
                case Constants.DAILY_SPECIALIST_EXPIRATION:
                    ProtoBuf.ProtoWriter.WriteInt32(1000, source);
                    break;
                case Constants.PLAYER_START_STAT_SKILLS:
                    ProtoBuf.ProtoWriter.WriteInt32(65536, source);
                    break;
                case Constants.PLAYER_TYPE_NIMBLE:
                    ProtoBuf.ProtoWriter.WriteInt32(5, source);
                    break;
                case Constants.PLAYER_TYPE_MIGHTY:
                    ProtoBuf.ProtoWriter.WriteInt32(6, source);
                    break;
                case Constants.PLAYER_TYPE_TECHNICIAN:
                    ProtoBuf.ProtoWriter.WriteInt32(9, source);
                    break;
                case Constants.PLAYER_START_PBP_SPECIALIST:
                    ProtoBuf.ProtoWriter.WriteInt32(31, source);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// The cases here are in a different order from Write, but each of the 22 numbers pairs
        /// with the same constant in both methods, so writing a member and reading it back returns
        /// that member.
        /// </summary>
        private static Constants Read(Constants value, ProtoBuf.ProtoReader source)
        {
            // Each accepted number maps to exactly one constant; any other number throws.
            var val = source.ReadInt32();
            switch (val)
            {
                case 16384: value = Constants.MAX_FRAME_SIZE; break;
                case 4: value = Constants.PLAYER_TYPE_UNSET; break;
                case 5: value = Constants.PLAYER_TYPE_NIMBLE; break;
                case 6: value = Constants.PLAYER_TYPE_MIGHTY; break;
                case 8: value = Constants.PLAYER_TYPE_TRIPLE_THREAT; break;
                case 9: value = Constants.PLAYER_TYPE_TECHNICIAN; break;
                case 21: value = Constants.PLAYER_TYPE_GUNNER; break;
                case 3: value = Constants.PLAYER_TYPE_COUNT; break;
                case 2: value = Constants.SPECIALIST_IDLE_DAILY; break;
                case 16: value = Constants.SPECIALIST_ACTIVE_DAILY; break;
                case 30: value = Constants.SPECIALIST_AD_MULTIPLIER; break;
                case 33333: value = Constants.SPECIALIST_SUBSCRIPTION; break;
                case 50000: value = Constants.SPECIALIST_AD; break;
                case 3000000: value = Constants.SPECIALIST_OFFER; break;
                case 20: value = Constants.SPECIALIST_ACHIEVEMENT; break;
                case 15: value = Constants.PLAYER_START_HIGHRISE_TEAM_SIZES; break;
                case 1500: value = Constants.PLAYER_START_HIGHRISE_XP; break;
                case 86400: value = Constants.PLAYER_START_BOUNTY_STAGE; break;
                case 24301: value = Constants.PLAYER_START_BOUNTY_STAT_STAGE; break;
                case 31: value = Constants.PLAYER_START_PBP_SPECIALIST; break;
                case 1000: value = Constants.DAILY_SPECIALIST_EXPIRATION; break;
                case 65536: value = Constants.PLAYER_START_STAT_SKILLS; break;
                default: source.ThrowEnumException(typeof(Constants), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes Crew as one field 1 entry per CrewMember, followed by any kept extension data.
        /// </summary>
        private static void Write(Crew value, ProtoBuf.ProtoWriter source)
        {
            if ((((object)value).GetType() != typeof(Crew))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Crew), ((object)value).GetType());
            var list = value.members;
            // A null list writes nothing, the same as an empty one, so a reader cannot tell them
            // apart.
            if(list != null)
            {
                // The members are written in list order, so three members produce three separate
                // field 1 blocks.
                foreach(var vmembers in (System.Collections.Generic.List<CrewMember>)list)
                {
                    // Each member gets its own header and length prefix; they are written unpacked
                    // since they are messages.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, source);
                    // StartSubItem and EndSubItem bracket the nested Write so the member gets its
                    // length prefix; each StartSubItem must be matched by its EndSubItem.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(vmembers, source);
                    Write(vmembers, source);
                    ProtoBuf.ProtoWriter.EndSubItem(token, source);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads Crew: a run of consecutive field 1 entries is consumed in one pass of the inner
        /// do/while, other fields become extension data, and the result is never null.
        /// </summary>
        private static Crew Read(Crew instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (instance == null) {
                                instance = new Crew();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            // An existing list on the instance is reused so entries append across
                            // repeated field 1 blocks.
                            var list = instance.members ?? new System.Collections.Generic.List<CrewMember>();
                            // The field number is kept so TryReadFieldHeader consumes the next
                            // header only when it is field 1 again. A following field 7, for
                            // example, is left for the outer loop to send to default.
                            var fieldNumber = source.FieldNumber;
                            do
                            {
                                // Each crew member is a length-delimited sub-message; the token
                                // bounds the nested Read so it stops at the member's end rather
                                // than consuming the rest of the crew message.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // Passing a typed null selects the CrewMember overload and makes
                                // it build a fresh member for each entry.
                                var obj = Read((CrewMember)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                list.Add(obj);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            break;
                        }
                    default:
                        if (instance == null) {
                            instance = new Crew();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            if (instance == null) {
                instance = new Crew();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes opcode 146, which needs two varint bytes because it is above 127.
        /// </summary>
        private static void Write(Crew.Opcode value, ProtoBuf.ProtoWriter source)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            switch (value)
            {
                case Crew.Opcode.OPCODE:
                    ProtoBuf.ProtoWriter.WriteInt32(146, source);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(source, value);
                    break;
            }
        }
        /// <summary>
        /// Only 146 maps back to OPCODE.
        /// </summary>
        private static Crew.Opcode Read(Crew.Opcode value, ProtoBuf.ProtoReader source)
        {
            var val = source.ReadInt32();
            switch (val)
            {
                case 146: value = Crew.Opcode.OPCODE; break;
                default: source.ThrowEnumException(typeof(Crew.Opcode), val); break;
            }
            return value;
        }
        /// <summary>
        /// Writes CrewMember fields in number order. id and level are always written;
        /// training_finishes_at and respec_finishes_at only when flagged; and each talent and
        /// respec talent as its own field 4 or field 6 entry.
        /// </summary>
        private static void Write(CrewMember value, ProtoBuf.ProtoWriter source)
        {
            if ((((object)value).GetType() != typeof(CrewMember))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(CrewMember), ((object)value).GetType());
            uint vid = value.id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vid, source);
            uint vlevel = value.level;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vlevel, source);
            // Optional field: it is written only when the Specified flag is set, so an unset value
            // and an explicit zero can be told apart on the wire.
            if(value.training_finishes_atSpecified)
            {
                uint vtraining_finishes_at = value.training_finishes_at;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, source);
                ProtoBuf.ProtoWriter.WriteUInt32(vtraining_finishes_at, source);
            }
            // A null talents list writes nothing, which reads back the same as an empty list.
            var list = value.talents;
            if(list != null)
            {
                // Talents are written unpacked, one header per value, which the reader accepts
                // along with the packed form.
                foreach(uint vtalents in (System.Collections.Generic.List<uint>)list)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, source);
                    ProtoBuf.ProtoWriter.WriteUInt32(vtalents, source);
                }
            }
            // This follows the same flag-gated pattern as field 3, applied to field 5.
            if(value.respec_finishes_atSpecified)
            {
                uint vrespec_finishes_at = value.respec_finishes_at;
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, source);
                ProtoBuf.ProtoWriter.WriteUInt32(vrespec_finishes_at, source);
            }
            // list0 has its own name because list is still in scope from the talents block.
            var list0 = value.respec_talents;
            if(list0 != null)
            {
                foreach(uint vrespec_talents in (System.Collections.Generic.List<uint>)list0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, source);
                    ProtoBuf.ProtoWriter.WriteUInt32(vrespec_talents, source);
                }
            }
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads CrewMember: fields 1 and 2 are plain assignments, fields 3 and 5 also set their
        /// Specified flags, fields 4 and 6 accept packed or unpacked repeated values, and anything
        /// else becomes extension data.
        /// </summary>
        private static CrewMember Read(CrewMember instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (instance == null) {
                                instance = new CrewMember();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.id = u;
                            break;
                        }
                    case 2:
                        {
                            if (instance == null) {
                                instance = new CrewMember();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.level = u;
                            break;
                        }
                    case 3:
                        {
                            if (instance == null) {
                                instance = new CrewMember();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.training_finishes_at = u;
                            // Setting the flag on read makes a later Write emit this field again;
                            // without it the value would be dropped on re-serialization.
                            instance.training_finishes_atSpecified = true;
                            break;
                        }
                    case 4:
                        {
                            if (instance == null) {
                                instance = new CrewMember();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            // New talents are appended after any already in the list rather than
                            // replacing them.
                            var list = instance.talents ?? new System.Collections.Generic.List<uint>();
                            // Repeated talents may arrive unpacked (one varint per header) or
                            // packed (a single length-delimited block), and both forms must be
                            // accepted because the wire type, not the schema, decides which one
                            // was sent.
                            if(source.WireType != ProtoBuf.WireType.String)
                            {
                                // As a worked case, three field 4 headers in a row carrying 7, 9
                                // and 11 are all read in this loop, adding 7, 9 and 11 in that
                                // order.
                                var fieldNumber = source.FieldNumber;
                                do
                                {
                                    uint u = source.ReadUInt32();
                                    list.Add(u);
                                } while (source.TryReadFieldHeader(fieldNumber));
                            }
                            else
                            {
                                // The token limits reading to this packed block's length, so the
                                // values loop cannot run on into the next field.
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // Inside a packed block there are no per-value headers, so values
                                // are read until the block's length is used up. An empty block
                                // adds nothing.
                                while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) { uint u = source.ReadUInt32(); list.Add(u); }
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            break;
                        }
                    case 5:
                        {
                            if (instance == null) {
                                instance = new CrewMember();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.respec_finishes_at = u;
                            // The flag must be set together with the value for the same reason as
                            // the training time: Write checks the flag, not the value.
                            instance.respec_finishes_atSpecified = true;
                            break;
                        }
                    case 6:
                        {
                            if (instance == null) {
                                instance = new CrewMember();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            var list = instance.respec_talents ?? new System.Collections.Generic.List<uint>();
                            // Same packed or unpacked handling as the talents field, so both forms
                            // are accepted for respec talents too.
                            if(source.WireType != ProtoBuf.WireType.String)
                            {
                                // As with talents, consecutive unpacked field 6 entries are
                                // gathered in one pass before control returns to the outer loop.
                                var fieldNumber = source.FieldNumber;
                                do
                                {
                                    uint u = source.ReadUInt32();
                                    list.Add(u);
                                } while (source.TryReadFieldHeader(fieldNumber));
                            }
                            else
                            {
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) { uint u = source.ReadUInt32(); list.Add(u); }
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }
                            break;
                        }
                    default:
                        if (instance == null) {
                            instance = new CrewMember();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // If no header was read, as for a zero-length member sub-item, this still creates a
            // default member, so the list add in Crew's reader never receives null.
            if (instance == null) {
                instance = new CrewMember();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes CrewTraining as crew_member_id in field 1 and finishes_at in field 2, each as a
        /// varint, followed by any kept extension data.
        /// </summary>
        private static void Write(CrewTraining value, ProtoBuf.ProtoWriter source)
        {
            // Both training fields are always written, even when zero, since they have no
            // Specified flag.
            if ((((object)value).GetType() != typeof(CrewTraining))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(CrewTraining), ((object)value).GetType());
            uint vcrew_member_id = value.crew_member_id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vcrew_member_id, source);
            uint vfinishes_at = value.finishes_at;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, source);
            ProtoBuf.ProtoWriter.WriteUInt32(vfinishes_at, source);
            ProtoBuf.ProtoWriter.AppendExtensionData(value, source);
        }
        /// <summary>
        /// Reads CrewTraining: field 1 fills crew_member_id, field 2 fills finishes_at, and unknown
        /// fields are kept as extension data.
        /// </summary>
        private static CrewTraining Read(CrewTraining instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (instance == null) {
                                instance = new CrewTraining();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.crew_member_id = u;
                            break;
                        }
                    case 2:
                        {
                            if (instance == null) {
                                instance = new CrewTraining();
                                ProtoBuf.ProtoReader.NoteObject(instance, source);
                            }
                            uint u = source.ReadUInt32();
                            instance.finishes_at = u;
                            break;
                        }
                    default:
                        if (instance == null) {
                            instance = new CrewTraining();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.AppendExtensionData(instance);
                        break;
                }
            }
            // An empty payload still returns an instance, with crew_member_id 0 and finishes_at 0.
            if (instance == null) {
                instance = new CrewTraining();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
    }

}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
