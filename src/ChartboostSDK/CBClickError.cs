/*
 * Chartboost click error cases, implicitly numbered from zero to three.
 */
namespace ChartboostSDK {
	/// <summary>
	/// The error cases that can occur when handling a click-to-store redirect.
	/// </summary>
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
