using System;

namespace GooglePlayGames.BasicApi.Quests
{
  /// <summary>
  /// Describes the result of trying to accept a quest.
  /// </summary>
  public enum QuestAcceptStatus
  {
    /// ACCEPT_STATUS_SUCCESS -> Action was completed successfully. No known side-effects.
    Success = 0,

    /// ACCEPT_STATUS_BAD_INPUT -> Client specified invalid input to this operation. Please
    /// ensure all the arguments to the operation are valid.
    BadInput = 1,

    /// ACCEPT_STATUS_INTERNAL_ERROR -> Something failed on the GamesServer or on the client,
    /// making it impossible to correctly finish this operation.
    InternalError = 2,

    /// NOT authorized/not allowed by user/server to accept this quest.
    NotAuthorized = 3,

    /// Unable to contact the server to accept this quest. Please try to perform
    /// this operation again later.
    Timeout = 4,

    /// The quest is not available to be accepted by the user.
    QuestNoLongerAvailable = 5,

    /// The quest has not yet started, so it cannot be accepted by the user.
    QuestNotStarted = 6
  };
}
