// Stand-in for SimpleJSON (no package of that name is served): LeaderboardHandler only names the
// namespace, so it holds nothing the game uses.
namespace SimpleJSON
{
	internal class JSONNamespace
	{
	}
}
