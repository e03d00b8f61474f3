/*
 * Chartboost status bar options, with fixed values from zero to two.
 */
namespace ChartboostSDK {
	public enum CBStatusBarBehavior
	{
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2
	}
}
