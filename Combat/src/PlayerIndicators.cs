/// <summary>
/// Singleton parent that every boat's PlayerIndicator is placed under.
/// </summary>
public class PlayerIndicators : SingletonBehaviour<PlayerIndicators>
{
}
