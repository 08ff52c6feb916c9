namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// The collection of scores to load from a leaderboard.
  /// </summary>
  public enum LeaderboardCollection
  {
    /// <summary>
    /// Public scores.
    /// </summary>
    Public = 1,

    /// <summary>
    /// Scores of the player's social circle.
    /// </summary>
    Social = 2
  };
}
