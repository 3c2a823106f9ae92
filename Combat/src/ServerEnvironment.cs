/*
 * Holds process-wide server settings. The login and asset URLs are derived from ServerURL on each
 * read, so changing it redirects both.
 */
using UnityEngine;

public static class ServerEnvironment {
  public static string Name { get; set; }
  public static string ServerURL { get; set; }
  public static string LoginServerURL { get { return ServerURL + "/login"; } }
  public static string AssetsServerURL { get { return ServerURL + "/assets"; } }
  
  public static bool StickyScene { get; set; }
  public static bool SkipSkynestLogin { get; set; }
  public static bool StickySceneConsumed { get; set; }
}
