/// <summary>
/// Carries the GC identity fields from SetGCIdentity to AddGCNetwork's credentials.
/// </summary>
internal class GCIdentityParams {
  public string publicKeyURL;
  public string signature;
  public string salt;
  public string playerID;
  public string appBundleID;
  public ulong timestamp;
}
