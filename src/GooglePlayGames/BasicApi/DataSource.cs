#if (UNITY_ANDROID && !UNITY_EDITOR) || (UNITY_IPHONE && !UNITY_EDITOR)
#define GPG_NATIVE_PLUGIN
#else
#endif
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork=0x0,
        ReadNetworkOnly=0x1
    }
}
