/*
 * Native ad callbacks: plain, error, and a bool validation result; the internal forms also receive
 * an int unique id.
 */
namespace AudienceNetwork
{

	public delegate void FBNativeAdBridgeCallback();

	public delegate void FBNativeAdBridgeErrorCallback(string error);

    public delegate void FBNativeAdHandlerValidationCallback(bool success);



	internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

	internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

}
