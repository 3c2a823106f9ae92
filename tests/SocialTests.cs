/*
 * Tests the social features by building UI components in code and driving them while
 * GameHarness.RunUntil pumps frames until the expected text, children or controller state appears.
 * Make reflects over a component's public instance fields and fills unset UnityEngine.Object ones
 * with new children, recursing up to two levels. OnServer posts setup work to the server and waits
 * until it has run. RivalGuild seeds a second account that leads a guild. Order matters in each
 * test: Boot comes first, then server jobs and HubDialogs, and only then anything that opens a
 * dialog through DialogAssets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Leaderboards, guilds, chat, names and profiles, and the debug cheats: the client's own views and controllers against
// the server stand-in. A second captain ("Rival") lives on the server only.
public class SocialTests
{
    // A component on a new inactive object as a scene holds it: each unset inspector field of a component type gets a
    // child carrying that component (its own fields filled the same way; a game component sits on an Image), GameObject and
    // Transform fields an empty child.
    internal static T Make<T>(Transform parent = null) where T : Component { return (T)Make(typeof(T), parent, 2); }

    static Component Make(Type type, Transform parent, int depth)
    {
        // The object is named after the component type.
        var go = new GameObject(type.Name);
        // A root starts inactive, so its components stay dormant while their fields are filled;
        // the test activates it when ready. Children are parented under it and so stay inactive in
        // the hierarchy with it.
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent, false);
        if (type.Assembly != typeof(GameObject).Assembly) go.AddComponent<Image>();
        // AddComponent<T> is invoked through reflection because the type is only known at run
        // time. Asking for the overload with no parameters picks the generic method over
        // AddComponent(Type).
        var component = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
        // Only public instance fields are visited; fields of other kinds, such as numbers, strings
        // and lists, are left as they are.
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Unity's Object-to-bool conversion treats a field already holding a live object as
            // set, and such a field is kept.
            if (field.GetValue(component) as Object) continue;
            if (field.FieldType == typeof(GameObject) || field.FieldType == typeof(Transform))
            {
                var child = new GameObject(field.Name);
                child.transform.SetParent(go.transform, false);
                // A GameObject field gets the child itself, a Transform field the child's
                // transform.
                field.SetValue(component, field.FieldType == typeof(GameObject) ? (object)child : child.transform);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && depth > 0)
                field.SetValue(component, Make(field.FieldType, go.transform, depth - 1));
        }
        // Recursion hands depth minus one to each child. Make<T> starts at 2, so the root, its
        // component fields and theirs are filled, and the component fields below that stay null.
        return component;
    }

    // The dialogs the hub scene holds, behind the dialog manager.
    static void HubDialogs()
    {
        // The dialog manager is made and switched on before the dialog assets.
        Make<DialogManager>().gameObject.SetActive(true);
        // The assets object stays inactive until its dialog fields point at the dialogs built
        // below.
        var assets = Make<DialogAssets>();
        var view = Make<ViewGuildDialog>();
        // The member-row template is an inactive Make root, so the template itself never shows.
        view.m_playerPrefab = Make<GuildMemberEntry>().gameObject;
        assets.ViewGuildDialog = view.gameObject;
        var profile = Make<PlayerInfoDialog>();
        profile.m_shipIconPrefab = Make<ShipIcon>().gameObject;
        profile.m_achievementIconPrefab = Make<AchievementIcon>().gameObject;
        assets.PlayerInfoDialog = profile.gameObject;
        // The assets are activated only now, after every dialog and prefab field is set.
        assets.gameObject.SetActive(true);
    }

    // The hub scene's instance: its MapReady brings the account's state (Self, the guild ...).
    static void EnterHub(GameHarness game)
    {
        // Adding InstanceController to a new object starts the hub instance.
        new GameObject("Instance").AddComponent<InstanceController>();
        // Waits until the local player's own entry is in Players; the assert fails the test if
        // RunUntil returns false.
        Assert.True(game.RunUntil(() => InstanceController.Instance.Players.ContainsKey(InstanceController.PlayerID)));
    }

    static void OnServer(GameHarness game, Action<GameServer.Server> job)
    {
        bool done = false;
        // The job runs on the server and then raises done. The wait means server state, and any
        // variable the job writes, is ready at the next line.
        game.Server.Post(() => { job(game.Server); done = true; });
        Assert.True(game.RunUntil(() => done));
    }

    // The rival captain with some infamy, leading an open guild.
    static GameServer.Guild RivalGuild(GameServer.Server server)
    {
        var rival = server.AccountFor("rival");
        rival.Name = "Rival";
        // This infamy of 120 is what the leaderboard and guild rows expect.
        rival.Infamy = 120;
        return server.NewGuild(new Group.Properties { name = "Reefs", tag = "RF", description = "Open to all", flags = Group.GroupFlags.NONE }, rival.ClientID);
    }

    static GroupController Groups { get { return GroupController.Instance; } }

    [Fact]
    public void LeaderboardTabsListPlayersByInfamyAndGuildsByTheirMembers()
    {
        using (var game = new GameHarness())
        {
            game.Boot();
            // The rival is seeded before entering the hub, so the player board holds two captains.
            OnServer(game, s => RivalGuild(s));
            EnterHub(game);
            var players = Make<LeaderboardsDialogTab>();
            players.m_type = Leaderboard.Type.PLAYERS;
            players.m_leaderboardEntryPrefab = Make<LeaderboardEntry>().gameObject;
            players.gameObject.SetActive(true);
            // Rows come in infamy order: the rival with 120 first, then the local captain with no
            // guild text.
            Assert.True(game.RunUntil(() => players.m_root.childCount == 2));
            var rows = Enumerable.Range(0, 2).Select(i => players.m_root.GetChild(i).GetComponent<LeaderboardEntry>()).ToList();
            Assert.Equal(new[] { "1.", "Rival", "Reefs [RF]", "120" }, new[] { rows[0].m_position.text, rows[0].m_name.text, rows[0].m_guildName.text, rows[0].m_infamy.text });
            Assert.Equal(new[] { "2.", PlayerName.Name, "" }, new[] { rows[1].m_position.text, rows[1].m_name.text, rows[1].m_guildName.text });

            var guilds = Make<LeaderboardsDialogTab>();
            guilds.m_type = Leaderboard.Type.GUILDS;
            guilds.m_leaderboardEntryPrefab = Make<LeaderboardGuildEntry>().gameObject;
            guilds.gameObject.SetActive(true);
            // Showing the guilds tab has hidden the players tab.
            Assert.False(players.gameObject.activeSelf);
            Assert.True(game.RunUntil(() => guilds.m_root.childCount == 1));
            var guild = guilds.m_root.GetChild(0).GetComponent<LeaderboardGuildEntry>();
            // The guild's infamy equals that of its only member, the rival.
            Assert.Equal(new[] { "1.", "Reefs [RF]", "120" }, new[] { guild.m_position.text, guild.m_name.text, guild.m_infamy.text });
        }
    }

    [Fact]
    public void FoundingAGuildCostsItsFeeAndMakesTheFounderLeader()
    {
        using (var game = new GameHarness())
        {
            game.Boot();
            HubDialogs();
            OnServer(game, s => RivalGuild(s));
            int coins = OceanResources.Get(ResourceType.Type.COINS);
            var create = Make<CreateGuildDialog>();
            create.gameObject.SetActive(true);
            create.m_name.text = "Reefs";
            create.m_tag.text = "SW";
            create.m_description.text = "Taken name";
            // The first attempt uses the rival's guild name and must be refused.
            create.CreateGuild();
            // the name is the rival's: refused, and the coins spent ahead come back
            Assert.True(game.RunUntil(() => OceanResources.Get(ResourceType.Type.COINS) == coins));
            // A refused founding leaves the captain without a guild.
            Assert.Null(Groups.Guild);

            create.m_name.text = "Sea Wolves";
            create.CreateGuild();
            Assert.True(game.RunUntil(() => Groups.GuildInfo != null));
            Assert.Equal("Sea Wolves", Groups.GuildInfo.properties.name);
            // The founder's own id is the guild leader.
            Assert.True(Groups.IsUserLeader(InstanceController.PlayerID));
            // The founding fee is charged once, from the original coin count.
            Assert.Equal(coins - StaticData.GetConfigInt("GUILD_FOUNDING_FEE"), OceanResources.Get(ResourceType.Type.COINS));
            // the founder's guild opens (each create waited for it: the later view is the one shown)
            ViewGuildDialog view = null;
            Assert.True(game.RunUntil(() => (view = Object.FindObjectsOfType<ViewGuildDialog>().LastOrDefault(v => v.gameObject.activeInHierarchy)) != null
                && view.m_name.text == "Sea Wolves"));
            // The new guild lists its founder alone.
            Assert.Equal(1, view.m_players.childCount);
        }
    }

    [Fact]
    public void SearchedGuildIsJoinedForItsFeeAndItsMembersInvite()
    {
        using (var game = new GameHarness())
        {
            game.Boot();
            HubDialogs();
            OnServer(game, s => RivalGuild(s));
            int coins = OceanResources.Get(ResourceType.Type.COINS);
            var search = Make<JoinGuildDialog>();
            search.m_guildPrefab = Make<GuildEntry>().gameObject;
            search.gameObject.SetActive(true);
            // The search lists the rival's guild as its only row; 30 is passed to RunUntil as an
            // explicit wait limit.
            Assert.True(game.RunUntil(() => search.m_root.childCount == 1, 30));
            var entry = search.m_root.GetChild(0).GetComponent<GuildEntry>();
            Assert.Equal(new[] { "Reefs [RF]", "1/50", "120" }, new[] { entry.m_name.text, entry.m_members.text, entry.m_infamy.text });

            // A click with no event data opens the guild view held by DialogAssets.
            entry.OnPointerClick(null);
            var view = DialogAssets.Instance.ViewGuildDialog.GetComponent<ViewGuildDialog>();
            // The view shows the guild and its join button, because the captain is not yet a
            // member.
            Assert.True(game.RunUntil(() => view.m_name.text == "Reefs" && view.m_join.gameObject.activeSelf));
            Assert.Equal("Rival", view.m_players.GetChild(0).GetComponent<GuildMemberEntry>().m_name.text);
            view.JoinGuild();
            // Joining makes the captain the guild's second member.
            Assert.True(game.RunUntil(() => Groups.GuildInfo != null && Groups.GuildInfo.members.Count == 2));
            Assert.True(Groups.IsGuildMember(InstanceController.PlayerID));
            Assert.Equal(coins - StaticData.GetConfigInt("GUILD_JOINING_FEE"), OceanResources.Get(ResourceType.Type.COINS));

            // any member of an open guild invites another captain from his profile
            uint mate = 0;
            // The mate account exists only on the server; its ClientID is written into the
            // captured variable by the job.
            OnServer(game, s => { var a = s.AccountFor("mate"); a.Name = "Mate"; mate = a.ClientID; });
            var profile = PlayerInfoDialog.Create(mate);
            profile.Show();
            // The invite button shows on the mate's profile, because the captain now belongs to an
            // open guild.
            Assert.True(game.RunUntil(() => profile.m_content.activeSelf && profile.m_guildInvite.activeSelf));
            Assert.Equal("Mate", profile.m_name.text);
            profile.OnGuildInvite();
            // The invite is seen through the group controller, which lists the mate as invitee.
            Assert.True(game.RunUntil(() => Groups.IsGuildInvitee(mate)));
        }
    }

    /// <summary>
    /// Builds a message template with a Sender and a Message Text child, the names Lines later
    /// looks up. It is returned inactive so it does not show itself.
    /// </summary>
    static GameObject ChatLine()
    {
        var line = new GameObject("Line");
        line.AddComponent<Image>();
        line.AddComponent<HubChatMessage>();
        foreach (var name in new[] { "Sender", "Message" })
        {
            var child = new GameObject(name);
            child.AddComponent<Text>();
            child.transform.SetParent(line.transform, false);
        }
        line.SetActive(false);
        return line;
    }

    static string[] Lines(HubChatWindow window)
    {
        // Reads each message row, in child order, as "Sender: Message".
        return Enumerable.Range(0, window.m_messageRoot.transform.childCount).Select(i => window.m_messageRoot.transform.GetChild(i))
            .Select(t => t.FindChild("Sender").GetComponent<Text>().text + ": " + t.FindChild("Message").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void ChatReachesTheGlobalAndGuildTabsWithTheGuildsHistory()
    {
        using (var game = new GameHarness())
        {
            game.Boot();
            // The rival's guild has taken us in and greeted us.
            OnServer(game, s =>
            {
                var g = RivalGuild(s);
                // The local captain is made a normal member directly in the server's guild.
                g.Members[InstanceController.PlayerID] = Group.MemberFlags.FLAG_NORMAL;
                s.Post(g, g.Members.Keys.First(), new GroupMessage { sender_name = "Rival", chat = new GroupMessage.ChatParams { text = "Welcome aboard" } });
            });
            // The captain starts the game again: the hub's chat, as the scene holds it, finds the guild and its history at once.
            EngineHost.Reset();
            game.Boot();
            new GameObject("Instance").AddComponent<InstanceController>();
            var chat = Make<ChatController>();
            foreach (var window in new[] { chat.m_globalChat, chat.m_guildChat, chat.m_friendChat, chat.m_inbox })
            {
                // One template serves both remote and local messages.
                window.m_messageTemplate = window.m_localMessageTemplate = ChatLine();
                // Windows start hidden; only the guild tab is opened later.
                window.gameObject.SetActive(false);
            }
            chat.gameObject.SetActive(true);
            game.Frames(2);
            // Two frames are enough for the greeting to count as the one unread message.
            Assert.Equal(1, chat.m_unreadMessages.Count);

            chat.m_guildChat.gameObject.SetActive(true);
            // Opening the guild tab fills it with the history: the greeting alone.
            Assert.True(game.RunUntil(() => chat.m_guildChat.m_messageRoot.transform.childCount == 1));
            Assert.Equal(new[] { "Rival: Welcome aboard" }, Lines(chat.m_guildChat));

            chat.m_guildChat.m_editMessage.text = "Aye";
            chat.m_guildChat.OnSendMessage();
            chat.m_globalChat.m_editMessage.text = "Ahoy all";
            chat.m_globalChat.OnSendMessage();
            Assert.True(game.RunUntil(() => chat.m_globalChat.m_messageRoot.transform.childCount == 1 && chat.m_guildChat.m_messageRoot.transform.childCount == 2));
            Assert.Equal(new[] { PlayerName.Name + ": Ahoy all" }, Lines(chat.m_globalChat));
            // The captain's own line comes first in the guild tab, ahead of the greeting.
            Assert.Equal(PlayerName.Name + ": Aye", Lines(chat.m_guildChat)[0]);
            // Three unread: the greeting and the two messages just sent.
            Assert.Equal(3, chat.m_unreadMessages.Count);
        }
    }

    [Fact]
    public void TakenNameIsRefusedAndAFreeOneIsSetAndShownInTheProfile()
    {
        using (var game = new GameHarness())
        {
            game.Boot();
            HubDialogs();
            OnServer(game, s => RivalGuild(s));
            var dialog = Make<InputNameDialog>();
            dialog.gameObject.SetActive(true);
            dialog.m_input.text = "Rival";
            // The change handler is called directly with the new text.
            dialog.OnValueChange("Rival");
            Assert.True(game.RunUntil(() => dialog.m_errorText.TextID == "MI_SELECT_NAME_TAKEN"));
            // With a taken name, the confirm button does not take clicks.
            Assert.False(dialog.m_button.blocksRaycasts);

            dialog.m_input.text = "Blackbeard";
            dialog.OnValueChange("Blackbeard");
            // A free name clears the error and enables the button.
            Assert.True(game.RunUntil(() => dialog.m_errorText.TextID == "MI_SELECT_NAME_OK" && dialog.m_button.blocksRaycasts));
            dialog.Done();
            var profile = PlayerInfoDialog.Create(InstanceController.PlayerID);
            profile.Show();
            Assert.True(game.RunUntil(() => profile.m_content.activeSelf));
            Assert.Equal("Blackbeard", profile.m_name.text);
            // The captain's profile lists exactly one ship.
            Assert.Equal(1, profile.m_shipsRoot.childCount);
        }
    }
}
