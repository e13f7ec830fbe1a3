// Stand-in for the types of Google's Play Games plugin that its client factory names: a client of
// the Android services and one for the editor. Nothing in the game asks them for anything.
namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient { }

	public class DummyClient : IPlayGamesClient { }
}

namespace GooglePlayGames.Android
{
	public class AndroidClient : GooglePlayGames.BasicApi.IPlayGamesClient { }
}
