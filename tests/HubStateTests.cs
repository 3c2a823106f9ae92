using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HubStateTests
{
    [Fact]
    public void MaintenanceNoticeLocksMatchmakingThenEndsTheSession()
    {
        Environment.SetEnvironmentVariable("OCEAN_MAINTENANCE", "4,1800");
        try
        {
            using (var game = new GameHarness())
            {
                game.Boot();
                new GameObject("TopmostCanvas").tag = "TopmostCanvas";
                new GameObject("Instance").AddComponent<InstanceController>();
                HubScene.Until(game, () => UnityEngine.Object.FindObjectOfType<ServerMaintenance>() != null, "notice shown");
                // the lockdown starts five minutes before the shutdown, so at once here
                Assert.True(ServerMaintenance.IsLockdown());
                HubScene.Until(game, () => SceneManager.GetActiveScene().name == "Disconnected", "session ended at the shutdown");
                Assert.Equal(Ocean.Proto.SessionEnded.Reason.SHUTDOWN, AppController.Instance.SessionEnded.reason);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("OCEAN_MAINTENANCE", null);
        }
    }
}
