/*
 * Picks whether a fetch may read cache or only network.
 */
namespace GooglePlayGames.BasicApi
{
  public enum DataSource {
    ReadCacheOrNetwork,
    ReadNetworkOnly
  };
}
