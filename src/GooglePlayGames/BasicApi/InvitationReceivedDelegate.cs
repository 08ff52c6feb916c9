using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Notifies the developer when the local player has been invited to
    /// participate in a multiplayer match.  The developer should then show UI
    /// which allows a player to choose whether to accept an invitation to play,
    /// and inform us via the AcceptInvitation method.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
