// Stand-in for the service SDK (Rcs): sign-in as a local session kept in PlayerPrefs; no identity service is contacted.
using System;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using PlayerPrefs = UnityEngine.PlayerPrefs;

namespace Rcs
{
    public class Session
    {
        public enum ErrorCode
        {
            ErrorNoRestorableSession
        }

        internal const string PlayerKey = "Rcs.PlayerId";

        public static bool HasRestorableSession()
        {
            return PlayerPrefs.GetString(PlayerKey, "") != "";
        }
    }

    /// <summary>
    /// Register makes a new player, Restore resumes the saved one, Login the one linked to the credentials.
    /// The access token is an unsigned JWT whose "sub" is the player id; the refresh token stays with the player.
    /// </summary>
    public class ServiceSession : Session, IDisposable
    {
        readonly IdentitySessionParameters m_params;
        Player m_player;
        string m_accessToken;

        internal ServiceSession(IdentitySessionParameters parameters)
        {
            m_params = parameters;
        }

        public void RegisterPlayer(Action onSuccess, Action<ErrorCode> onError)
        {
            Start(Guid.NewGuid().ToString("N"), onSuccess);
        }

        public void Restore(Action onSuccess, Action<ErrorCode> onError)
        {
            string id = PlayerPrefs.GetString(PlayerKey, "");
            if (id == "")
            {
                Application.Post(() => onError(ErrorCode.ErrorNoRestorableSession));
                return;
            }
            Start(id, onSuccess);
        }

        public void Login(NetworkCredentials credentials, Action onSuccess, Action<ErrorCode> onError)
        {
            string id = PlayerPrefs.GetString(credentials.Key, "");
            if (id == "")
            {
                id = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(credentials.Key, id);
            }
            Start(id, onSuccess);
        }

        void Start(string playerId, Action onSuccess)
        {
            Application.Post(() =>
            {
                m_player = new Player(playerId);
                string payload = JsonConvert.SerializeObject(new { sub = playerId, iat = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
                m_accessToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(payload) + ".";
                PlayerPrefs.SetString(PlayerKey, playerId);
                if (GetRefreshToken() == "")
                {
                    PlayerPrefs.SetString("Rcs.RefreshToken." + playerId, Guid.NewGuid().ToString("N"));
                }
                PlayerPrefs.Save();
                Application.Log("signed in as " + playerId);
                if (onSuccess != null)
                {
                    onSuccess();
                }
            });
        }

        static string Base64Url(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public Player GetCurrentPlayer()
        {
            return m_player;
        }

        public string GetAccessTokenString()
        {
            return m_accessToken;
        }

        public string GetRefreshToken()
        {
            return m_player == null ? null : PlayerPrefs.GetString("Rcs.RefreshToken." + m_player.Id, "");
        }

        /// <summary>
        /// Base64 of the app environment JSON, as the SDK sends it in its header.
        /// </summary>
        public string GetEncodedAppEnv()
        {
            string installation = PlayerPrefs.GetString("Rcs.InstallationId", "");
            if (installation == "")
            {
                installation = Guid.NewGuid().ToString();
                PlayerPrefs.SetString("Rcs.InstallationId", installation);
            }
            var env = new
            {
                buildId = m_params.ClientVersion,
                clientVersion = m_params.ClientVersion,
                deviceType = "desktop",
                distChannel = m_params.DistributionChannel,
                installationId = installation,
                locale = CultureInfo.CurrentCulture.Name,
                os = Environment.OSVersion.Platform.ToString(),
                osVersion = Environment.OSVersion.Version.ToString(),
                utcOffsetInSeconds = ((int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalSeconds).ToString(CultureInfo.InvariantCulture)
            };
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(env)));
        }

        public void Dispose()
        {
        }
    }

    public class Player
    {
        public enum ErrorCode
        {
            ErrorConflict
        }

        internal readonly string Id;

        internal Player(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Links the credentials to this player; credentials already linked to another player are a conflict.
        /// </summary>
        public void AddNetwork(NetworkCredentials credentials, Action onSuccess, Action<ErrorCode> onError)
        {
            string owner = PlayerPrefs.GetString(credentials.Key, "");
            if (owner != "" && owner != Id)
            {
                Application.Post(() => onError(ErrorCode.ErrorConflict));
                return;
            }
            PlayerPrefs.SetString(credentials.Key, Id);
            PlayerPrefs.Save();
            Application.Post(onSuccess);
        }
    }

    public class NetworkCredentials
    {
        internal readonly string Key;

        internal NetworkCredentials(string network, string userId)
        {
            Key = "Rcs.Network." + network + "." + userId;
        }
    }

    public static class GameCenterNetworkCredentialsBuilder
    {
        public static NetworkCredentials Create(string playerId, string bundleId, string salt, string publicKeyUrl, string signature, ulong timestamp)
        {
            return new NetworkCredentials("GameCenter", playerId);
        }
    }
}
