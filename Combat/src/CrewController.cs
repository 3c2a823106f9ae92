/*
 * Keeps a client-side cache of crew members keyed by id, tracks their training, talent picks and
 * respecs, and raises static events so other code can refresh. Awake fills the cache with one
 * empty member per static crew row, and server Crew messages later replace those entries. At most
 * one member is held as in training and one as respeccing; Update, or a paid hurry, completes them
 * once the server frame reaches their finish value. Picks are stored per level as 1-based talent
 * indexes, with 0 meaning unpicked. GatherTalents rebuilds the flat talent lists from them, and
 * all state is static, so Awake must run before any static call.
 */
using System;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using System.Linq;
public class CrewController : MonoBehaviour 
{
    /// <summary>
    /// Holds the cached member whose training timer is running, or null; set by OnCrew and
    /// OnCrewTraining, cleared by TrainingCompleted.
    /// </summary>
    private static Ocean.Proto.CrewMember sm_currentlyTraining = null;
    private static Ocean.Proto.CrewMember sm_currentlyRespecing = null;
    public static OceanEvent OnChanged = new OceanEvent();
    public static OceanEvent OnCaptainLevelChanged = new OceanEvent();
    public static OceanEvent OnCrewLevelChanged = new OceanEvent();
    public static OceanEvent OnTalentsChanged = new OceanEvent();
    public static OceanEvent OnTrainingCompleted = new OceanEvent();
    /// <summary>
    /// Because Awake seeds one entry per static crew id, lookups by a static id work before the
    /// server's Crew message arrives; an id that is not in the dictionary throws
    /// KeyNotFoundException.
    /// </summary>
    private static Dictionary<uint, Ocean.Proto.CrewMember> Crew { get; set; }
    /// <summary>
    /// Holds each picked talent name once, while Talents keeps one row per pick, so a talent picked
    /// by two members appears twice there.
    /// </summary>
    public static HashSet<string> UniqueTalents { get; private set; }
    public static List<TalentRow> Talents { get; private set; }
    public static bool DebugDisableCaptainLevelPopUp { get; set; }
    /// <summary>
    /// Becomes true on the first Crew message; until then CaptainXP returns 0.
    /// </summary>
    private static bool m_crewAvailable;

    /// <summary>
    /// Holds the id of the member whose working respec list is being edited, or null when no edit
    /// is open.
    /// </summary>
    private static uint? sm_inRespecMode;

    void Awake()
    {
        m_crewAvailable = false;

        Crew = new Dictionary<uint, Ocean.Proto.CrewMember>();
        UniqueTalents = new HashSet<string>();
        Talents = new List<TalentRow>();

        sm_currentlyTraining = null;
        sm_currentlyRespecing = null;

        sm_inRespecMode = null;

        for (int i = 0; i < StaticData.Crew.Data.Count; i++)
        {
            Crew[StaticData.Crew.Data[i].ID] = new Ocean.Proto.CrewMember { id = StaticData.Crew.Data[i].ID };
        }

        RealtimeConnection.AddListener<Ocean.Proto.Crew>(OnCrew);
        RealtimeConnection.AddListener<Ocean.Proto.CrewTraining>(OnCrewTraining);
        RealtimeConnection.AddListener<Ocean.Proto.TalentsRespeccing>(OnTalentsRespeccing);
        RealtimeConnection.AddListener<Ocean.Proto.CaptainLevelUp>(OnCaptainLevelUp);
        RealtimeConnection.AddListener<Ocean.Proto.CaptainLevel>(OnCaptainLevel);
    }

    void OnDestroy()
    {
        m_crewAvailable = false;
        // After this, static calls that touch the collections throw, except CanHire, which checks
        // Crew for null.
        Crew = null;
        UniqueTalents = null;
        Talents = null;
        sm_currentlyTraining = null;
        sm_currentlyRespecing = null;

        sm_inRespecMode = null;

        RealtimeConnection.RemoveListenersForTarget(this);

        DebugMenu.Remove(this);
    }

    public static CrewMember CurrentlyTraining()
    {
        return sm_currentlyTraining;
    }
    public static CrewMember CurrentlyRespecing()
    {
        return sm_currentlyRespecing;
    }

    public static bool IsTraining()
    {
        return sm_currentlyTraining != null;
    }

    public static bool IsTraining(uint id)
    {
        return sm_currentlyTraining != null && sm_currentlyTraining.id == id;
    }

    public static int TrainingTimeRemaining()
    {
        if (sm_currentlyTraining != null)
        {
            // finishes_at is a server frame value; both it and the current frame are turned into
            // times, so the difference is seconds left, rounded up and clamped so an overdue timer
            // reads 0 (12.2 seconds gives 13).
            return Mathf.Max(0, Mathf.CeilToInt(RealtimeConnection.Instance.MakeFrame(sm_currentlyTraining.training_finishes_at).Time - RealtimeConnection.Instance.Frame.Time));
        }
        return 0;
    }

    public static bool IsRespecing()
    {
        return sm_currentlyRespecing != null;
    }

    public static bool IsRespecing(uint id)
    {
        return sm_currentlyRespecing != null && sm_currentlyRespecing.id == id;
    }

    public static bool IsRespecMode()
    {
        return sm_inRespecMode != null;
    }

    public static bool IsRespecMode(uint id)
    {
        return sm_inRespecMode != null && sm_inRespecMode.Value == id;
    }

    public static int RespecingTimeRemaining()
    {
        if (sm_currentlyRespecing != null)
        {
            return Mathf.Max(0, Mathf.CeilToInt(RealtimeConnection.Instance.MakeFrame(sm_currentlyRespecing.respec_finishes_at).Time - RealtimeConnection.Instance.Frame.Time));
        }
        return 0;
    }

    public static void HurryTraining()
    {
        // The price is fixed from the time left now, but the callback reads sm_currentlyTraining
        // when it runs and completes training locally straight after sending.
        int remainingTime = TrainingTimeRemaining();
        OceanResources.Spend
        (
            () => {
                RealtimeConnection.Send(new Ocean.Proto.HurryCrewTraining { crew_member_id = sm_currentlyTraining.id });
                TrainingCompleted();
            },
            null,
            new Price(ResourceType.Type.HARDCURRENCY, OceanResources.TimeToHC(remainingTime))
        );
    }

    public static void HurryRespec()
    {
        int remainingTime = RespecingTimeRemaining();
        OceanResources.Spend
        (
            () => {
                RealtimeConnection.Send(new Ocean.Proto.HurryRespec { crew_member_id = sm_currentlyRespecing.id });
                RespeccingCompleted();
            },
            null,
            new Price(ResourceType.Type.HARDCURRENCY, OceanResources.TimeToHC(remainingTime))
        );
    }

    /// <summary>
    /// level and index are both 1-based, and both the committed and the working lists get the pick,
    /// so a later respec starts from it. The talent lists are appended to rather than rebuilt, and
    /// signature talents also refresh the inventory.
    /// </summary>
    public static void ActivateTalent(uint id, int level, uint index)
    {
        RealtimeConnection.Send(
            new Ocean.Proto.PickTalent
            {
                crew_member_id = id,
                level = (uint)level,
                talent_index = index
            }
        );
        Crew[id].talents[level - 1] = index;
        Crew[id].respec_talents[level - 1] = index;

        string id_text = StaticData.Crew.Data.Single(r => r.ID == id).IDText;
        string talent_name = StaticData.CrewLevels.Data.Single(r => r.IDText == id_text && r.Level == level).Talents[index - 1];
        UniqueTalents.Add(talent_name);
        TalentRow talent = TalentRow.Get(talent_name);
        Talents.Add(talent);
        if (talent.Type == TalentType.Type.SIGNATURE)
        {
            InventoryController.Instance.UpdateAll();
        }
        OnTalentsChanged.Invoke();
        NotifyAll();
    }

    /// <summary>
    /// Only edits the working list; nothing reaches the server until StartRespecting.
    /// </summary>
    public static void RespecTalent(uint id, int level, uint index)
    {
        Crew[id].respec_talents[level - 1] = index;
    }

    /// <summary>
    /// Sends the whole working list and leaves respec mode; committed talents stay as they were
    /// until RespeccingCompleted copies the working list over.
    /// </summary>
    public static void StartRespecting(uint id)
    {
        Ocean.Proto.RespecTalents respec = new Ocean.Proto.RespecTalents
        {
            crew_member_id = id
        };

        respec.talent_indexes.AddRange(Crew[id].respec_talents);
        RealtimeConnection.Send(respec);

        sm_inRespecMode = null;
    }

    public static void NotifyAll()
    {
        OnChanged.Invoke();
    }

    /// <summary>
    /// Cached members are replaced by the server's objects, and a member with a specified finish
    /// becomes the current trainee or respec. Both talent lists are sized to the member's level
    /// with 0 filling new slots, so indexing by level - 1 is valid.
    /// </summary>
    void OnCrew(Ocean.Proto.Crew crew)
    {
        m_crewAvailable = true;

        for (int i = 0; i < crew.members.Count; i++)
        {
            Crew[crew.members[i].id] = crew.members[i];
            if (crew.members[i].training_finishes_atSpecified)
            {
                sm_currentlyTraining = crew.members[i];
            }
            if (crew.members[i].respec_finishes_atSpecified)
            {
                sm_currentlyRespecing = crew.members[i];
            }
            Crew[crew.members[i].id].talents.Resize((int)crew.members[i].level, 0u);
            Crew[crew.members[i].id].respec_talents.Resize((int)crew.members[i].level, 0u);
        }

        GatherTalents();
        NotifyAll();
        OnCrewLevelChanged.Invoke();
    }

    void OnCrewTraining(Ocean.Proto.CrewTraining msg)
    {
        // The cached member is marked, not the message, so Update's frame check and the local
        // level-up act on the object stored in Crew.
        Ocean.Proto.CrewMember c = Crew[msg.crew_member_id];
        c.training_finishes_atSpecified = true;
        c.training_finishes_at = msg.finishes_at;
        sm_currentlyTraining = c;
        NotifyAll();

        if (Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(AudioSettings.Instance.CrewTrainingStartEvent))
        {
            Fabric.EventManager.Instance.PostEvent(AudioSettings.Instance.CrewTrainingStartEvent);
        }
    }

    void OnTalentsRespeccing(Ocean.Proto.TalentsRespeccing msg)
    {
        Ocean.Proto.CrewMember c = Crew[msg.crew_member_id];
        c.respec_finishes_atSpecified = true;
        c.respec_finishes_at = msg.finishes_at;
        sm_currentlyRespecing = c;
        NotifyAll();

        if (Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(AudioSettings.Instance.CrewTalentRespecEvent))
        {
            Fabric.EventManager.Instance.PostEvent(AudioSettings.Instance.CrewTalentRespecEvent);
        }
    }

    /// <summary>
    /// Levels the member up locally: it clears the flag, adds one to level and grows both talent
    /// lists by an unpicked slot for the new level. OnChanged fires first, then OnCrewLevelChanged,
    /// then OnTrainingCompleted.
    /// </summary>
    static void TrainingCompleted()
    {
        sm_currentlyTraining.training_finishes_atSpecified = false;
        sm_currentlyTraining.level++;
        sm_currentlyTraining.talents.Resize((int)sm_currentlyTraining.level, 0u);
        sm_currentlyTraining.respec_talents.Resize((int)sm_currentlyTraining.level, 0u);
        sm_currentlyTraining = null;

        NotifyAll();
        OnCrewLevelChanged.Invoke();
        OnTrainingCompleted.Invoke();

        if (Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(AudioSettings.Instance.CrewLevelupEvent))
        {
            Fabric.EventManager.Instance.PostEvent(AudioSettings.Instance.CrewLevelupEvent);
        }
    }

    static void RespeccingCompleted()
    {
        sm_currentlyRespecing.training_finishes_atSpecified = false;
        // The working list becomes the committed picks, and GatherTalents then rebuilds the flat
        // lists from them.
        sm_currentlyRespecing.talents.Clear();
        sm_currentlyRespecing.talents.AddRange(sm_currentlyRespecing.respec_talents);
        sm_currentlyRespecing = null;

        GatherTalents();
        NotifyAll();
    }

    /// <summary>
    /// Entry j of a member's talents belongs to level j + 1 and indexes that level row's Talents
    /// from 1. For example, [2, 0, 1] takes the second name at level 1, skips level 2 and takes the
    /// first at level 3. Single throws unless exactly one matching row exists.
    /// </summary>
    public static void GatherTalents()
    {
        UniqueTalents.Clear();
        Talents.Clear();
        foreach (var item in Crew)
        {
            string id_text = StaticData.Crew.Data.Single(r => r.ID == item.Key).IDText;
            IEnumerable<CrewLevelRow> lvl_rows = StaticData.CrewLevels.Data.Where(r => r.IDText == id_text);
            for (int j = 0; j < item.Value.talents.Count; j++)
            {
                uint talentindex = item.Value.talents[j];
                if (talentindex > 0)
                {
                    string talent_name = lvl_rows.Single(r => r.Level == j + 1).Talents[talentindex - 1];
                    UniqueTalents.Add(talent_name);
                    Talents.Add(TalentRow.Get(talent_name));
                }
            }
        }
        InventoryController.Instance.UpdateAll();
        OnTalentsChanged.Invoke();
    }

    void Update()
    {
        if (sm_currentlyTraining != null)
        {
            // Completion happens on the first Update whose current frame id has reached the stored
            // finish frame.
            if (sm_currentlyTraining.training_finishes_at <= RealtimeConnection.Instance.Frame.Id)
            {
                TrainingCompleted();
            }
        }
        if (sm_currentlyRespecing != null)
        {
            if (sm_currentlyRespecing.respec_finishes_at <= RealtimeConnection.Instance.Frame.Id)
            {
                RespeccingCompleted();
            }
        }
    }
	
    /// <summary>
    /// The working list starts as a copy of the committed picks, so untouched levels do not add to
    /// the respec cost.
    /// </summary>
    public static void EnterRespecMode(uint id)
    {
        sm_inRespecMode = id;
        Crew[id].respec_talents.Clear();
        Crew[id].respec_talents.AddRange(Crew[id].talents);
    }

    /// <summary>
    /// The working list is reset to the committed picks, so later checks see nothing to respec.
    /// </summary>
    public static void CancelRespecMode(uint id)
    {
        sm_inRespecMode = null;
        Crew[id].respec_talents.Clear();
        Crew[id].respec_talents.AddRange(Crew[id].talents);
    }

    /// <summary>
    /// Counts levels whose picked talent differs from the working choice; unpicked levels never
    /// count. With no change it returns null. Otherwise it takes the Time of the UnlearningCosts
    /// row whose Points equals the count and multiplies it by 60, so two changes with Time 5 give
    /// 300.
    /// </summary>
    public static int? GetRespecTime(uint id)
    {
        int count = 0;
        var c = Crew[id];
        for (int i = 0; i < c.talents.Count && i < c.respec_talents.Count; i++)
        {
            if (c.talents[i] > 0 && c.talents[i] != c.respec_talents[i])
            {
                count++;
            }
        }
        if (count == 0)
        {
            return null;
        }
        return StaticData.UnlearningCosts.Data.Single(r => r.Points == count).Time * 60;
    }

    public static uint CaptainXP(uint level)
    {
        if (!m_crewAvailable)
        {
            return 0;
        }
        // Adds the XP of every static level row that each hired member has reached, then subtracts
        // the summed XPReq of captain rows up to level. For example, 500 crew XP minus 450 gives
        // 50 toward the next level.
        uint crewXP = (uint)Crew.Where(c => c.Value.level != 0).Sum
        (
            c => StaticData.CrewLevels.Data.Where
            (
                lr => 
                    lr.IDText == StaticData.Crew.Data.Single
                    (
                        cr => cr.ID == c.Key
                    ).IDText &&
                    lr.Level <= c.Value.level
            ).Sum
            (
                lr => lr.XP
            )
        );
        uint capXP = (uint)StaticData.Captain.Data.Where(r => r.LevelID <= level ).Sum(r => (int)r.XPReq);
        return crewXP - capXP;
    }

    /// <summary>
    /// Reads the next level's row; at the top level no row matches and Single throws, so
    /// IsCaptainMaxLevel should be checked first.
    /// </summary>
    public static uint CaptainXPMax(uint level)
    {
        return StaticData.Captain.Data.Single(r => r.LevelID == level + 1).XPReq;
    }

    public static bool IsCaptainMaxLevel(uint level)
    {
        return level >= StaticData.Captain.Data.Select(r => r.LevelID).Max();
    }

    void OnCaptainLevelUp(CaptainLevelUp msg)
    {
        // A level-up shows the dialog unless the debug flag is set, while OnCaptainLevel below
        // only stores the level.
        Captain.Level = msg.level;

        if (!DebugDisableCaptainLevelPopUp)
        {
            CaptainLevelUpDialog.Create().Show();
        }

        if (OnCaptainLevelChanged != null)
        {
            OnCaptainLevelChanged.Invoke();
        }
    }

    void OnCaptainLevel(CaptainLevel msg)
    {
        Captain.Level = msg.level;

        if (OnCaptainLevelChanged != null)
        {
            OnCaptainLevelChanged.Invoke();
        }
    }

    public static int GetLevel(uint id)
    {
        return (int)Crew[id].level;
    }

    public static int GetActiveTalent(uint id, int level)
    {
        // level is 1-based; levels past the list read as 0, meaning unpicked.
        level--;
        List<uint> talents = Crew[id].talents;
        return (int)(level < talents.Count ? talents[level] : 0);
    }

    public static int GetRespeccingTalent(uint id, int level)
    {
        level--;
        // The working pick is reported only while this member is respeccing or being edited;
        // otherwise 0.
        if (!IsRespecing(id) && !IsRespecMode(id))
        {
            return 0;
        }
        var respectalents = Crew[id].respec_talents;
        return (int)(level < respectalents.Count ? respectalents[level] : 0);
    }

    public static bool HasTalentsToRespec(uint id)
    {
        // The comparison is positional, so the same picks at different levels count as a change.
        return !Crew[id].talents.SequenceEqual(Crew[id].respec_talents);
    }

    /// <summary>
    /// Sets every member's picks to 0 for all reached levels, both locally and on the server.
    /// </summary>
    public static void DebugClearTalents()
    {
        foreach (var cm in Crew)
        {
            var msg = new Ocean.Proto.DebugSetTalents();
            msg.crew_member_id = cm.Key;
            msg.talent_indexes.Resize((int)cm.Value.level, 0u);
            cm.Value.talents.Clear();
            cm.Value.talents.AddRange(msg.talent_indexes);
            RealtimeConnection.Send(msg);
        }
        CrewController.GatherTalents();
        CrewController.NotifyAll();
    }

    /// <summary>
    /// Picks talent 1 at every reached level for every member.
    /// </summary>
    public static void DebugPickFirstTalents()
    {
        foreach (var cm in Crew)
        {
            var msg = new Ocean.Proto.DebugSetTalents();
            msg.crew_member_id = cm.Key;
            msg.talent_indexes.Resize((int)cm.Value.level, 1u);
            cm.Value.talents.Clear();
            cm.Value.talents.AddRange(msg.talent_indexes);
            RealtimeConnection.Send(msg);
        }
        CrewController.GatherTalents();
        CrewController.NotifyAll();
    }

    public static void DebugPickUnlockTalents()
    {
        // Shared across members, so each signature talent is chosen at most once in the whole
        // crew. At each reached level the existing pick is kept unless the row offers a signature
        // talent not yet chosen, in which case the first such talent replaces it.
        HashSet<TalentRow> pickedSigs = new HashSet<TalentRow>();
        foreach (var cm in Crew)
        {
            var msg = new Ocean.Proto.DebugSetTalents();
            CrewRow cmrow = StaticData.Crew.Data.Single(r => r.ID == cm.Key);
            msg.crew_member_id = cm.Key;
            CrewLevelRow[] cmLevels = StaticData.CrewLevels.Data.Where(r => r.IDText == cmrow.IDText && r.Level <= cm.Value.level).ToArray();
            msg.talent_indexes.Resize(cmLevels.Length, 0u);
            for (int i = 0; i < cmLevels.Length; i++)
            {
                msg.talent_indexes[i] = cm.Value.talents[i];
                for (int j = 0; j < cmLevels[i].Talents.Length; j++)
                {
                    TalentRow talentrow = TalentRow.Get(cmLevels[i].Talents[j]);
                    if (talentrow.Type == TalentType.Type.SIGNATURE && !pickedSigs.Contains(talentrow))
                    {
                        pickedSigs.Add(talentrow);
                        msg.talent_indexes[i] = (uint)(j + 1);
                        break;
                    }
                }
            }
            cm.Value.talents.Clear();
            cm.Value.talents.AddRange(msg.talent_indexes);
            RealtimeConnection.Send(msg);
        }
        CrewController.GatherTalents();
        CrewController.NotifyAll();
    }

    /// <summary>
    /// Returns the 1-based level of the first unpicked slot, capped at the list length. [3, 1, 0,
    /// 0] gives 3, a fully picked [3, 1] gives 2, and an empty list gives 0.
    /// </summary>
    public static int GetLastLevelWithPickedTalent(uint id)
    {
        List<uint> talents = Crew[id].talents;
        int i = 0;
        for (; i < talents.Count; i++)
        {
            if (talents[i] == 0)
            {
                break;
            }
        }
        return Mathf.Min(i + 1, talents.Count);
    }

    public static bool CanHire()
    {
        // Hiring is blocked while any timer runs; otherwise it is allowed once the captain meets
        // the level-1 requirement of some member still at level 0.
        if (Crew == null || sm_currentlyTraining != null || sm_currentlyRespecing != null)
        {
            return false;
        }
        foreach (var item in Crew)
        {
            if (item.Value.level == 0)
            {
                string idText = StaticData.Crew.Data.Single(cr => cr.ID == item.Key).IDText;
                var first_level = StaticData.CrewLevels.Data.Single(r => r.IDText == idText && r.Level == 1);
                if (Captain.Level >= first_level.CaptainRequirement)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static CrewRow HasUnactivatedTalents()
    {
        foreach (var item in Crew)
        {
            // Walks members in dictionary order and returns the static row of the first one with
            // an unpicked level below its current level, or null if none has one.
            for (int i = 0; i < item.Value.level; i++)
            {
                if (item.Value.talents[i] == 0)
                {
                    return StaticData.Crew.Data.Single(r => r.ID == item.Value.id);

                }
            }
        }
        return null;
    }

    public static bool IsTalentUnpicked(uint id, int level)
    {
        // level is 1-based; a level past the list throws.
        return Crew[id].talents[level - 1] == 0;
    }
}
