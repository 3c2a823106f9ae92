namespace Ocean.Proto.Serialize
{
    /// <summary>
    /// Status of a login reply (LoginResponse.Status); the login server and the client share the numbers.
    /// </summary>
    public enum LoginStatus
    {
        Success = 0,
        SuccessVersionMismatch = 1,
        ClientTooOld = 2,
        NoH4xPlz = 3,
        RequestOngoing = 4,
        TryAgainLater = 5,
        AssetsMissing = 6,
        Redirect = 7,
    }
}
