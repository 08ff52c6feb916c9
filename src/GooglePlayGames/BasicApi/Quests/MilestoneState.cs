namespace GooglePlayGames.BasicApi.Quests
{
  /// <summary>
  /// Describes the state of a quest milestone in the context of a specific
  /// quest.
  /// </summary>
  public enum MilestoneState
  {
    /// NOT_STARTED -> Milestone has NOT been started, which most likely means that you
    /// haven't begun the corresponding quest.
    NotStarted = 1,

    /// NOT_COMPLETED -> Milestone has NOT been completed. Either you haven't accepted the
    /// quest, you've accepted but not logged a matching achievement, or the
    /// quest has ended before the requisite achievement has been completed.
    NotCompleted = 2,

    /// CLAIMIMBLE -> Milestone has been completed and its reward is available to be
    /// claimed. Please note that you don't strictly need to claim a milestone reward, we
    /// just highly encourage you do to so.
    CompletedNotClaimed = 3,

    /// Milestone's reward has been claimed. Claiming an already claimed milestone,
    /// you will result in a failure.
    Claimed = 4
  };
}
