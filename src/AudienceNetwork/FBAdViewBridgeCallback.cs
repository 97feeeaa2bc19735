/*
 * Ad view callbacks: public ones pass nothing or an error string; internal ones also pass an int
 * unique id.
 */
namespace AudienceNetwork
{

    public delegate void FBAdViewBridgeCallback();

	public delegate void FBAdViewBridgeErrorCallback(string error);

	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
