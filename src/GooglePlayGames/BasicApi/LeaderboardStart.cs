namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The scope of a leaderboard load. Used when the developer requests leaderboard metaData.
    /// </summary>
  public enum LeaderboardStart {
    /// <summary>
    /// Retrieves the top-ranked leaderboard records.
    /// </summary>
    TopScores = 1,
    
    /// <summary>
    /// Retrieves leaderboard records around the current player's record.
    /// </summary>
    PlayerCentered = 2
  };
}
