/*
 * Opens real prefabs and scenes inside a GameHarness and checks what they show. The arena test
 * drives the hub server to start a match, then follows the loading screen, the arena scene load
 * and the spawned player boat. The healthbar test checks how the change label reappears after it
 * has faded. The achievement test checks how the popup opens and closes. Each test waits on
 * HubScene.Until, giving a label for the condition it waits on. Each test disposes its harness,
 * which resets the engine between tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The prefabs the scripts load by path, as the jobs open them.
public class PrefabTests
{
    /// <summary>
    /// Returns the text the current localization gives for an id, so the expected strings follow
    /// whatever language data is loaded.
    /// </summary>
    static string Localized(string id) { return Singleton<Localization>.Instance.Get(id); }

    [Fact]
    public void AnArenaLoadMapOpensTheLoadingScreenAndThePlayersNewBoatGetsThePlayerBoatPrefab()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            // Uses the first arena map in the static data. First throws if no map is of the Arena
            // type.
            var map = StaticData.Maps.Data.First(m => m.Type == Ocean.Data.MapType.Type.Arena);
            HubScene.Server(game, s => { s.StartMatch(map.ID); return 0; });
            HubScene.Until(game, () => LoadingScreen.sm_instance != null, "loading screen");
            var screen = LoadingScreen.sm_instance;
            Assert.Equal(Localized(map.Name), screen.m_name.GetComponent<Text>().text);
            Assert.True(screen.m_teamInfo.activeSelf);
            var teams = InstanceController.ArenaInfo.teams;
            // TeamIndex finds the player's own team, which the loading screen lists first.
            var own = teams[(int)InstanceController.TeamIndex(InstanceController.ArenaInfo, InstanceController.PlayerID)];
            // Collects one sequence of label names per team, the player's team first and the enemy
            // team second, in child order.
            var names = new[] { screen.m_playerTeam, screen.m_enemyTeam }.Select(t => t.GetComponentsInChildren<ArenaInfoPlayerLabel>().Select(l => l.m_name.text));
            // The expected names are cut with LimitLength to 15, so the labels must show each name
            // shortened the same way.
            Assert.Equal(new[] { own, teams.Single(t => t != own) }.Select(t => t.players.Select(p => PlayerName.LimitLength(p.name, 15))), names);

            // the arena scene loads under the screen, which shows a loading tip
            HubScene.Until(game, () => SceneManager.GetActiveScene().name == map.FileName && AppController.Instance.SceneLoadProgress() >= 1f, "arena loaded");
            // The tip may be any text in the TIP group, so the test only checks that it belongs to
            // the group.
            Assert.Contains(screen.GetComponentInChildren<LoadingTips>().m_text.Text.text, Singleton<Localization>.Instance.GetGroup("TIP").Select(Localized));

            // the arena scene's objects: the instance spawns the player's boat from its NewBoat; ShowMap removes the screen with its tip
            var instance = HubScene.EnterArena();
            // Waits for both the boat and the loading screen to disappear, because the tip is only
            // gone once the screen is removed.
            HubScene.Until(game, () => instance.CurrentPlayerBoat != null && LoadingScreen.sm_instance == null, "player's boat, screen removed");
            Assert.Null(Object.FindObjectOfType<LoadingTips>());
            game.Frames(1);
            var boat = instance.CurrentPlayerBoat.gameObject;
            Assert.True(boat.activeSelf);
            Assert.NotNull(boat.GetComponent<SailCameraController>());
            // The observer camera is on the player's boat but disabled; the sail camera is the one
            // in use.
            Assert.False(boat.GetComponent<ObserverCameraController>().enabled);
            Assert.NotNull(boat.GetComponent<Targeting>());
            Assert.NotNull(boat.GetComponent<ClickableShip>());
            // The boat's AimingSelector is the same object as the static Instance, not a second
            // copy.
            Assert.Same(AimingSelector.Instance, boat.GetComponent<AimingSelector>());
            // The player's own boat has no indicator; the enemy indicator prefab in the next test
            // carries the healthbar.
            Assert.Null(boat.GetComponent<PlayerIndicatorController>());
            Assert.NotNull(instance.CurrentPlayerBoat.MeshRoot);
        }
    }

    [Fact]
    public void APlayersHealthbarShowsEachChangeAlsoAfterTheLastOneFaded()
    {
        using (var game = new GameHarness())
        {
            var bar = Object.Instantiate(Resources.Load<GameObject>("prefabs/EnemyPlayerIndicator")).GetComponentInChildren<Healthbar>();
            var change = bar.m_change.m_text;
            // The first value sets the baseline, and the second shows the difference, 40 − 100 =
            // −60, at full alpha.
            bar.SetValue(100);
            bar.SetValue(40);
            Assert.Equal(("-60", 1f), (change.text, change.canvasRenderer.GetAlpha()));
            // a second on screen, a second fading, then it goes
            game.Frames(70);
            Assert.False(change.gameObject.activeSelf);
            // A later change shows again at full alpha with its own difference, 30 − 40 = −10, so
            // the label can reappear after it has hidden.
            bar.SetValue(30);
            Assert.Equal(("-10", 1f), (change.text, change.canvasRenderer.GetAlpha()));
        }
    }

    [Fact]
    public void AnUnlockedAchievementShowsItsPopup()
    {
        using (var game = new GameHarness())
        {
            // popups wait in a static queue, which outlives the engine's reset between tests
            ((Queue<AchievementPopup>)typeof(AchievementPopup).GetField("sm_queue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            HubScene.Enter(game);
            // The five items unlock the tier 1 COLLECTOR achievement checked below.
            HubScene.Give(game, "CANNON_LIGHT", "MORTAR", "TORPEDO", "SHIELD", "RIGGING");
            HubScene.Until(game, () => Object.FindObjectOfType<AchievementPopup>() != null, "popup");
            var popup = Object.FindObjectOfType<AchievementPopup>();
            // Single also checks that exactly one row matches the id and tier.
            var collector = StaticData.Achievements.Data.Single(r => r.IDText == "COLLECTOR" && r.Tier == 1);
            Assert.Equal(Localized(collector.Name), popup.m_name.GetComponent<Text>().text);

            // a tap closes it
            popup.GetComponent<Button>().onClick.Invoke();
            // The click first sets the animator's close flag, and the popup is destroyed one frame
            // later.
            Assert.True(popup.m_animation.GetBool("close"));
            game.Frames(1);
            Assert.Null(Object.FindObjectOfType<AchievementPopup>());
        }
    }
}
