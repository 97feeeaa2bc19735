/*
 * Ad settings contract: add a test device by its id and set a URL prefix.
 */
namespace AudienceNetwork
{
	internal interface IAdSettingsBridge
    {
		void addTestDevice(string deviceID);

		void setUrlPrefix(string urlPrefix);
	}
}
