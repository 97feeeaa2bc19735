// Plain stand-in: one type in each Unity namespace that the game's scripts name in a using line only.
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
