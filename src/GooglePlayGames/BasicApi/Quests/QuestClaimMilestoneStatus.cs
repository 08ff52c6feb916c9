using System;

namespace GooglePlayGames.BasicApi.Quests
{
  /// <summary>
  /// Describes the result of trying to claim a milestone.
  /// </summary>
  public enum QuestClaimMilestoneStatus
  {
    /// CLAIM_MILESTONE_STATUS_SUCCESS -> Action was completed successfully. No known side-effects.
    Success = 0,

    /// CLAIM_MILESTONE_STATUS_BAD_INPUT -> Client specified invalid input to this operation. Please
    /// ensure all the arguments to the operation are valid.
    BadInput = 1,

    /// CLAIM_MILESTONE_STATUS_INTERNAL_ERROR -> Something failed on the GamesServer or on the
    /// client, making it impossible to correctly finish this operation. */
    InternalError = 2,

    /// NOT authorized/not allowed by user/server to claim this milestone.
    NotAuthorized = 3,

    /// Unable to contact the server to claim the milestone. Please try to perform
    /// this operation again later.
    Timeout = 4,

    /// Milestone that's being claimed has already been claimed.
    MilestoneAlreadyClaimed = 5,

    /// There was an error in trying to claim the milestone.
    MilestoneClaimFailed = 6
  };
}
