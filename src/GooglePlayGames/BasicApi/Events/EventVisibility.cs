namespace GooglePlayGames.BasicApi.Events
{
  /// <summary>
  /// Whether an event is shown to the player.
  /// </summary>
  public enum EventVisibility
  {
    /// <summary>
    /// The event is hidden.
    /// </summary>
    Hidden = 1,

    /// <summary>
    /// The event is revealed.
    /// </summary>
    Revealed = 2
  };
}
