/*
 * Declares the leaderboards dialog with no behaviour beyond its Dialog base.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;
using Ocean.Proto;

public class LeaderboardsDialog : Dialog {}
