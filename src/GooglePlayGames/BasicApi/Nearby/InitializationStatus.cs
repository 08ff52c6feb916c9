/*
 * Initialization outcomes: 0 success, 1 version update required, 2 internal error.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
  public enum InitializationStatus
  {
    Success = 0,
    VersionUpdateRequired = 1,
    InternalError = 2
  }
}
