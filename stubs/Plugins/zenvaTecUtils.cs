// Stand-in for the zenvaTecUtils namespace: the game imports it and uses nothing from it.
namespace zenvaTecUtils
{
	internal static class Placeholder
	{
	}
}
