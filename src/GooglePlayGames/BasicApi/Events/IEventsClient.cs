using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
  /// <summary>
  /// Client for fetching and incrementing events.
  /// </summary>
  public interface IEventsClient
  {
    /// <summary>
    /// Fetches all events.
    /// </summary>
    /// <param name="source">The data source.</param>
    /// <param name="callback">Receives the status and the events.</param>
    void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

    /// <summary>
    /// Fetches one event.
    /// </summary>
    /// <param name="source">The data source.</param>
    /// <param name="eventId">The event identifier.</param>
    /// <param name="callback">Receives the status and the event.</param>
    void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

    /// <summary>
    /// Increments an event.
    /// </summary>
    /// <param name="eventId">The event identifier.</param>
    /// <param name="stepsToIncrement">The number of steps to add.</param>
    void IncrementEvent(string eventId, uint stepsToIncrement);
  }
}
