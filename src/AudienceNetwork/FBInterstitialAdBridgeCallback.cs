/*
 * Interstitial ad callbacks, plain and with an error string; the internal pair also receives an
 * int unique id.
 */
namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();

	public delegate void FBInterstitialAdBridgeErrorCallback(string error);

	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
