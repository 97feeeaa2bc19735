#if (UNITY_ANDROID && !UNITY_EDITOR) || (UNITY_IPHONE && !UNITY_EDITOR)
#define GPG_NATIVE_PLUGIN
#else
#endif
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Video;

    public enum VideoCaptureMode
    {
        Unknown = -1,
        File = 0x0,
        Stream = 0x1
    }
}
