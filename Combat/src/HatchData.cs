/// <summary>
/// Five string auto-properties grouping tokens, app-environment header values and a client
/// signature, with no logic or validation.
/// </summary>
public class HatchData
{
    public string RefreshToken
    {
        get;
        set;
    }

    public string AccessToken
    {
        get;
        set;
    }

    public string AppEnvHeader
    {
        get;
        set;
    }

    public string RefreshAppEnv
    {
        get;
        set;
    }

    public string ClientSignature
    {
        get;
        set;
    }
}
