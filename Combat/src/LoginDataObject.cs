/*
 * Plain data classes for a login exchange: LoginRequest carries a token, client version, asset
 * index and two HatchData sets, and LoginResponse returns a status with connection details in
 * LoginInfo, asset info, an error text, server version and redirect URI.
 */
using System;

public class LoginRequest
{
    public string Token
    {
        get;
        set;
    }

    public string DebugAccountID
    {
        get;
        set;
    }

    /// <summary>
    /// Nullable, so an unset map ID stays null rather than 0.
    /// </summary>
    public int? DebugMapID
    {
        get;
        set;
    }

    public string Version
    {
        get;
        set;
    }

    public AssetEntry[] AssetsIndex
    {
        get;
        set;
    }

    public HatchData HatchData
    {
        get;
        set;
    }

    public HatchData ReplacedHatchData
    {
        get;
        set;
    }
}

public class LoginInfo
{
    public string Host
    {
        get;
        set;
    }

    public int Port
    {
        get;
        set;
    }

    public string ClientSecret
    {
        get;
        set;
    }

    public string ServerSecret
    {
        get;
        set;
    }

    /// <summary>
    /// Unsigned, so a session ID can never be negative.
    /// </summary>
    public uint SessionID
    {
        get;
        set;
    }

    public string AccountID
    {
        get;
        set;
    }
}

public class LoginResponse
{
    public int Status
    {
        get;
        set;
    }

    public LoginInfo LoginInfo
    {
        get;
        set;
    }

    public AssetsInfo AssetsInfo
    {
        get;
        set;
    }

    public string Error
    {
        get;
        set;
    }

    public string ServerVersion
    {
        get;
        set;
    }

    public string RedirectedURI
    {
        get;
        set;
    }
}
