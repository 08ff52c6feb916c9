namespace GooglePlayGames.BasicApi.Nearby
{
  /// Discovery events for Nearby discovery.
  public interface IDiscoveryListener {

    /// <summary>
    /// Called when a new endpoint is discovered. <see cref="EndpointDetails"/>.
    /// </summary>
    void OnEndpointFound(EndpointDetails discoveredEndpoint);

    /// <summary>
    /// Called when an advertising endpoint is no longer discoverable.
    ///
    /// This is a best effort callback invocation, device failures may not be commmunicated.
    /// </summary>
    /// <param name="lostEndpointId">Lost endpoint identifier.</param>
    void OnEndpointLost(string lostEndpointId);

  }
}
