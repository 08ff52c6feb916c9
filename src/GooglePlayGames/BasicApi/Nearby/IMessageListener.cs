namespace GooglePlayGames.BasicApi.Nearby
{
  /// <summary>
  /// Message events for Nearby connection.
  /// </summary>
  public interface IMessageListener
  {

    /// <summary>
    /// Called when the local endpoint has received a message from a remote endpoint.
    /// </summary>
    /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
    /// <param name="data">Message data.</param>
    /// <param name="isReliableMessage">True if message delivery was reliable.</param>
    void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);


    /// <summary>
    /// Called when the local endpoint is disconnected or can no longer communicate with the remoteEndpointId.
    /// </summary>
    /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
    void OnRemoteEndpointDisconnected(string remoteEndpointId);

  }
}
