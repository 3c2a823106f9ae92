/*
 * Holds the app's social game service and forwards authentication and the achievement and
 * leaderboard screens to it.
 */
using UnityEngine;

public class SocialController : SingletonPersistentBehaviour<SocialController> {

    private ISocialGameService m_service;

    [HideInInspector]
    public HatchData m_replacedHatchData;

    /// <summary>
    /// When AwakeBase returns true, the null implementation is chosen as the service.
    /// </summary>
    protected new void Awake()
    {
        if (AwakeBase())
        {

            Debug.Log("[SocialController] Using the Null implementation");
            m_service = new SocialGameServiceNullImpl();
        }
    }

    void Start()
    {
        Authenticate();
    }

    public void Authenticate()
    {
        Debug.Log("[SocialController] Authenticate");

        // Skips the request if the service is already authenticated; the result is only logged.
        if (!m_service.IsAuthenticated)
        {
            m_service.Authenticate((bool success) => {
                Debug.Log("[SocialController] Authenticate result=" + success);
            });
        }
    }

    public void ShowAchievementUI()
    {
        m_service.ShowAchievementUI();
    }
    
    public void ShowLeaderboardUI()
    {
        m_service.ShowLeaderboardUI();
    }
}
