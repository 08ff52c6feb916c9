namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// The time span for a leaderboard load. Used when loading scores.
  /// </summary>
  public enum LeaderboardTimeSpan
  {
    /// <summary>
    /// Daily period.
    /// </summary>
    Daily = 1,

    /// <summary>
    /// Weekly period.
    /// </summary>
    Weekly = 2,

    /// <summary>
    /// Data is available for all time.
    /// </summary>
    AllTime = 3
  };
}
