namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Notifications about a match that requires some action on the client's part.
    /// </summary>
    /// <param name="match">The match in question.</param>
    /// <param name="shouldAutoLaunch">If set to <c>true</c> the match should be automatically launched.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
