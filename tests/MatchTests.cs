using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

// Matchmaking from the hub's view, then an arena match with bots through the client's instance, boats and
// arena controller, to the result and back to the hub.
public class MatchTests
{
    static T Labelled<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<Text>();
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    // The hub's matchmaking view as the hub scene holds it: its map labels (the reveal shows the found map), the queue figures.
    static MatchMakingView MatchmakingView(out GameObject hubButtons, out MatchMakingStats stats)
    {
        var go = new GameObject("MatchMaking");
        go.SetActive(false);
        var view = go.AddComponent<MatchMakingView>();
        view.m_loadingTipPrefab = new GameObject("LoadingTip");
        view.m_hubButtons = hubButtons = new GameObject("HubButtons");
        view.m_levels = new GameObject("Levels").transform;
        foreach (var map in StaticData.Maps.Data) new GameObject(map.FileName).transform.SetParent(view.m_levels, false);
        view.m_uiToDisableWhenMatchFound = new GameObject[0];
        stats = go.AddComponent<MatchMakingStats>();
        stats.m_queueSize = Labelled<TextLocalizer>("Queue", go.transform);
        stats.m_timeEstimate = Labelled<TextLocalizer>("Estimate", go.transform);
        return view;
    }

    [Fact]
    public void AMatchFromMatchmakingToTheResultAndBackToTheHub()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            // A cannon on the active ship (a new captain buys one in the shop and fits it).
            var cannon = GameServer.Account.RowByText("CANNON_LIGHT").ID;
            HubScene.Server(game, s =>
            {
                var item = s.Account.AddItem(cannon, s.Account.ActiveShip, 1);
                s.SendItems(new AddInventory(), new[] { item });
                return 0;
            });
            HubScene.Until(game, () => InventoryController.Instance.Items.Values.Any(i => i.Context == InventoryController.Instance.ActiveShip && i.Index == 1), "cannon fitted");
            int gold = OceanResources.Get(ResourceType.Type.RES_GOLD);

            // Join, see the queue, cancel.
            GameObject hubButtons;
            MatchMakingStats stats;
            var view = MatchmakingView(out hubButtons, out stats);
            view.GoToMatchmaking(null);
            HubScene.Until(game, () => stats.m_queueSize.gameObject.activeSelf, "queue figures shown");
            Assert.False(hubButtons.activeSelf);
            view.OnBackButton();
            HubScene.Until(game, () => !view.gameObject.activeSelf && hubButtons.activeSelf, "matchmaking canceled");

            // Join again: alone, the player is matched with bots after a short wait; the view reveals the map.
            view.GoToMatchmaking(null);
            var labels = StaticData.Maps.Data.Select(m => view.m_levels.Find(m.FileName).gameObject).ToList();
            Assert.True(game.RunUntil(() => labels.Any(l => l.activeSelf), 20), "match found");
            view.SetAnimationDone();
            Assert.True(game.RunUntil(() => InstanceController.MapData.Type == MapType.Type.Arena && SceneManager.GetActiveScene().name == InstanceController.MapData.FileName
                && AppController.Instance.SceneLoadProgress() >= 1f, 20), "arena loaded");
            var info = InstanceController.ArenaInfo;
            Assert.Equal(2, info.teams.Count);
            Assert.All(info.teams, t => Assert.Equal(GameServer.Server.TEAM_SIZE, t.players.Count));

            var instance = HubScene.EnterArena();
            // The HUD's skill icons (their art from the scene's assets) and the combat camera, which the aiming reads.
            new GameObject("Assets").AddComponent<SceneAssets>().OnAfterDeserialize();
            new GameObject("Skills").AddComponent<CombatSkills>();
            var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.gameObject.AddComponent<SimpleCamera>();
            var preBattle = Labelled<PreBattleTimer>("PreBattle", null).GetComponent<Text>();
            var clock = Labelled<ArenaClock>("Clock", null).GetComponent<Text>();
            HubScene.Until(game, () => instance.CurrentPlayerBoat != null && instance.Players.Values.All(p => p.ActiveBoat != null)
                && instance.m_skills.ContainsKey(InstanceController.PlayerID), "boats and skills");
            var arena = ArenaController.Instance;
            Assert.Equal(ArenaState.State.PRE_BATTLE, arena.ArenaState);
            game.Frames(3);
            Assert.Contains(Mathf.CeilToInt(arena.TimeRemaining).ToString(), preBattle.text);
            var boat = instance.CurrentPlayerBoat;
            Assert.True(boat.InputDriven);
            Assert.Equal((int)instance.Players[InstanceController.PlayerID].HP, boat.HP.Value);

            // The battle: the player's boat sails as its input says, on the client and on the server alike.
            Assert.True(game.RunUntil(() => arena.ArenaState == ArenaState.State.BATTLE, 20), "battle started");
            var start = boat.Canonical.Position;
            var heading = boat.Canonical.MovementVector;
            boat.SetThrottle(1f);
            game.RunUntil(() => false, 2);
            // The boat's state as it answers the server's sync (SyncPhys): its velocity while it sails, none once it has stopped.
            PhysUpdate answer = null;
            HubScene.Server(game, s => { s.RTC.OnMessage += (m, f) => { if (m is PhysUpdate) answer = (PhysUpdate)m; }; return 0; });
            boat.SendPhysicsUpdate(true);
            Assert.True(game.RunUntil(() => answer != null, 5) && answer.velocity.ToUnity().magnitude > 1f, "velocity sent");
            boat.SetThrottle(0f);
            game.RunUntil(() => false, 2.5f);
            answer = null;
            boat.SendPhysicsUpdate(true);
            Assert.True(game.RunUntil(() => answer != null, 5), "stopped state sent");
            Assert.Equal(Vector3.zero, boat.Canonical.Velocity);
            Assert.Null(answer.velocity);
            var onServer = HubScene.Server(game, s => s.Match.ShipOf(s).State.Position);
            var moved = onServer - start;
            Assert.True(Vector3.Dot(moved, heading) > 10f, "sailed " + moved);
            Assert.True((boat.Canonical.Position - onServer).magnitude < 0.5f, "client " + boat.Canonical.Position + " server " + onServer);
            Assert.NotEmpty(clock.text);

            // Set-up: the enemies are nearly sunk (one can take a hit) and heave to, the allied bots hold fire, the player's ship holds out.
            HubScene.Server(game, s =>
            {
                var me = s.Match.ShipOf(s);
                var enemies = s.Match.Ships.Where(e => e.Team != me.Team).ToList();
                foreach (var e in enemies) { e.Hp = 1; e.Bot = false; e.Latest = new Combat.PlayerInput(); }
                enemies[0].Hp = 60;
                foreach (var k in s.Match.Ships.Where(a => a.Team == me.Team && a.Bot).SelectMany(a => a.Skills)) k.CooldownEnd = uint.MaxValue;
                me.Hp = 1000000;
                return 0;
            });

            // Shots as the player fires them: the cannon picked on the HUD, the nearest enemy tapped, fired once the aiming's
            // reticle is on it and in range. A hit damages, a ship at zero health dies.
            var player = instance.Players[InstanceController.PlayerID];
            var enemyBoats = instance.Players.Values.Where(p => p.Team == instance.EnemyTeam).Select(p => p.ActiveBoat).ToList();
            CombatSkills.Instance.GetComponentInChildren<Button>().onClick.Invoke();
            var aiming = AimingSelector.Instance.SelectedAiming;
            var targeting = boat.GetComponent<Targeting>();
            var kills = new List<InstanceController.Player>();
            InstanceController.PlayerDeathAction onDeath = (reason, killed, killer) => { if (killer == player) kills.Add(killed); };
            InstanceController.OnPlayerDeath += onDeath;
            bool damaged = false;
            Assert.True(game.RunUntil(() =>
            {
                damaged |= enemyBoats.Any(b => b.HP < (int)b.ShipRow.HP);
                var target = enemyBoats.Where(b => !b.Dead && b.gameObject.activeSelf).OrderBy(b => (b.Predicted.Position - boat.Predicted.Position).magnitude).FirstOrDefault();
                if (target == null || arena.ArenaState != ArenaState.State.BATTLE) return enemyBoats.All(b => b.Dead);
                if (targeting.CurrentTarget != target) target.GetComponent<ClickableShip>().NotifyShipClicked();
                var reticle = Object.FindObjectOfType<AimingReticle>();
                if (reticle != null && reticle.DistanceToReach <= 0f && ((Vector2)(reticle.transform.position - camera.WorldToScreenPoint(target.TargetPos()))).magnitude < 10f) aiming.Fire();
                return false;
            }, 90), "enemies sunk");
            InstanceController.OnPlayerDeath -= onDeath;
            Assert.True(damaged, "a hit damaged an enemy before it sank");
            Assert.All(enemyBoats, b => Assert.True(b.Dead));
            Assert.NotEmpty(kills);

            // The enemy team is gone: the battle ends, then the result comes with the rewards, which the account has.
            Assert.True(game.RunUntil(() => arena.ArenaResult != null, 15), "result");
            Assert.Equal(ArenaState.State.POST_BATTLE, arena.ArenaState);
            var result = arena.ArenaResult;
            Assert.Equal(ArenaResult.Result.RESULT_VICTORY, result.result);
            var self = result.teams[(int)instance.PlayerTeam].players.Single(p => p.user_id == InstanceController.PlayerID);
            Assert.Equal((uint)kills.Count, self.kills);
            Assert.True(self.damage_done > 0 && self.new_infamy > self.old_infamy);
            int goldWon = result.resources.Single(r => r.id == (uint)ResourceType.Type.RES_GOLD).diff;
            Assert.True(goldWon > 0);
            HubScene.Until(game, () => OceanResources.Get(ResourceType.Type.RES_GOLD) == gold + goldWon && Captain.Infamy == self.new_infamy, "rewards in the account");
            Assert.Equal(self.new_infamy, HubScene.Server(game, s => s.Account.Infamy));

            // Leaving takes the player back to the hub.
            InstanceController.Exit();
            Assert.True(game.RunUntil(() => InstanceController.MapData.Type == MapType.Type.Hub && SceneManager.GetActiveScene().name == InstanceController.MapData.FileName, 20), "back in the hub");
        }
    }

    // The arena scene's baked nav mesh around the player's boat: sailed into its far edge, the boat stops short of it and
    // bounces back, as the client computes it (the server stand-in doesn't collide; its corrections come from a few frames back).
    [Fact]
    public void ThePlayersBoatSailedIntoTheNavMeshEdgeBouncesOffIt()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            RealtimeConnection.Send(new JoinMatchmaking());
            RealtimeConnection.Send(new ForceStartMatches());
            Assert.True(game.RunUntil(() => InstanceController.MapData.Type == MapType.Type.Arena && SceneManager.GetActiveScene().name == InstanceController.MapData.FileName
                && AppController.Instance.SceneLoadProgress() >= 1f, 20), "arena loaded");
            // Two triangles: a rectangle around the boat's start, its far edge 14 units ahead of the boat (heading +z).
            var start = HubScene.Server(game, s => s.Match.ShipOf(s).State.Position);
            float edge = start.z + 14f;
            NavMesh.Triangulation = new NavMeshTriangulation
            {
                vertices = new[] { new Vector3(start.x - 20f, 0f, start.z - 20f), new Vector3(start.x + 20f, 0f, start.z - 20f), new Vector3(start.x + 20f, 0f, edge), new Vector3(start.x - 20f, 0f, edge) },
                indices = new[] { 0, 1, 2, 0, 2, 3 },
            };
            var instance = HubScene.EnterArena();
            Assert.True(game.RunUntil(() => instance.CurrentPlayerBoat != null && ArenaController.Instance.ArenaState == ArenaState.State.BATTLE, 30), "battle started");
            var boat = instance.CurrentPlayerBoat;
            // A rope with no pull, from another ship to the still boat, leaves it where it is.
            HubScene.Server(game, s =>
            {
                var me = s.Match.ShipOf(s);
                var other = s.Match.Ships.First(o => o != me);
                s.Send(new NewRope { rope_id = 9999, source_id = other.ObjectId, target_id = me.ObjectId, start_time = s.Match.Frame, end_time = s.Match.Frame + 30,
                    @params = new NewRope.Params { source_mass = other.Row.HP, target_mass = me.Row.HP } });
                return 0;
            });
            var still = boat.Canonical.Position;
            bool kept = true;
            game.RunUntil(() => { kept &= (boat.Canonical.Position - still).magnitude < 0.1f; return false; }, 1.5f);
            Assert.True(kept, "the rope moved the boat");
            boat.SetThrottle(1f);
            float nearest = float.MaxValue, fastest = 0f;
            Assert.True(game.RunUntil(() =>
            {
                nearest = Mathf.Min(nearest, edge - boat.Canonical.Position.z - boat.Radius);
                fastest = Mathf.Max(fastest, boat.Canonical.Velocity.z);
                return fastest > 1f && boat.Canonical.Velocity.z < 0f;
            }, 10), "bounced off the edge");
            Assert.True(nearest > 0f, "reached " + -nearest + " past the edge");
        }
    }
}
