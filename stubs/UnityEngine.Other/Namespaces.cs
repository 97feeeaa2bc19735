// Plain stand-in: one type in each Unity namespace that the first commit names in a using line only.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
