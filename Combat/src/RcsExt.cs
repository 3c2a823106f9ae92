using System;
using System.Security.Cryptography;
using System.Text;
using Hatch;
using Pathfinding.Serialization.JsonFx;

public static class RcsExt {
	public static T Deserialize<T>(this JsonReader reader) {
		return (T)reader.Deserialize(typeof(T));
	}
	
    /// <summary>
    /// Builds the hatch data sent to the game server, including a signed copy of the app
    /// environment.
    /// </summary>
    public static HatchData GetHatchData(this Rcs.ServiceSession session) {
        using (var hmacsha256 = new HMACSHA256(Encoding.ASCII.GetBytes(Bootstrap.HatchClientSecret))) {
            // RCS SDK fails to construct JSON in an SSO-friendly way (key order!), thus
            // we must decode, repack and encode it here ourselves.
            string envHeader = session.GetEncodedAppEnv();
            // The SDK's header is base64 JSON; it is decoded only to copy fields into
            // AppEnvironment, whose field order sets the key order.
            var appEnv = new JsonReader(Encoding.UTF8.GetString(Convert.FromBase64String(envHeader))).Deserialize<AppEnv>();

            // Then create a separate copy for refresh in the specified key order
            var env = new AppEnvironment() {                    
				app = new Hatch.App() {
					appId = Bootstrap.HatchClientId,  // MUST be hardcoded, as we're anonymous and thus we can't read any RCS data
					version = "1.0.0-$Id: 85b86787a38c92e3b24bbf41c89130f4ad901705 $",  // Whatever this is, it must be same as for LoginRequest.Version
					distributionChannel = appEnv.distChannel,
					hatchSdkVersion = Rcs.RCSSDK.SdkVersion.String
				},
				device = new Hatch.Device() {
					id = appEnv.installationId,
					deviceType = appEnv.deviceType,
					os = appEnv.os,
					osVersion = appEnv.osVersion
				}
			};
            var builder = new StringBuilder();
            new JsonWriter(builder).Write(env);
            
            string refreshEnv = Convert.ToBase64String(
              Encoding.UTF8.GetBytes(
                builder.ToString()
              )
            );

            var hatchData = new HatchData() {
                RefreshToken = session.GetRefreshToken(),
                AccessToken = session.GetAccessTokenString(),
                AppEnvHeader = envHeader,
                RefreshAppEnv = refreshEnv,
                ClientSignature = Convert.ToBase64String(hmacsha256.ComputeHash(Encoding.UTF8.GetBytes(refreshEnv))).Replace ('+', '-').Replace ('/', '_').Replace ("=", string.Empty)
            };
            return hatchData;
        }
    }
}
