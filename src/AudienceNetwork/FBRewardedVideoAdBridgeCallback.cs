/*
 * Rewarded video ad callbacks, plain and with an error string; the internal forms add an int
 * unique id.
 */
namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeCallback();

	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

	internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);

	internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
}
