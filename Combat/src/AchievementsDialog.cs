/*
 * Declares a Dialog subclass that adds no members of its own.
 */
using static Ocean.Data.Achievement;

public class AchievementsDialog : Dialog
{
}
