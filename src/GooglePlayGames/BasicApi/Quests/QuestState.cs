namespace GooglePlayGames.BasicApi.Quests
{
  /// <summary>
  /// Describes the quest's state in the context of the player
  /// (e.g. whether the player has already finished a quest or not).
  /// </summary>
  public enum QuestState
  {
    /// Quest is upcoming and yet to be opened for acceptance to the player.
    Upcoming = 1,

    /// Quest is open to the player to accept and advance towards completion.
    Open = 2,

    /// Quest has been accepted by, and is now being worked towards, by the player.
    Accepted = 3,

    /// Quest has been completed by the player.
    Completed = 4,

    /// Quest is past its acceptance or completion time.
    Expired = 5,

    /// Quest has been failed.
    Failed = 6
  };
}
