// Stand-in for UnityEngine.Screen, QualitySettings, SleepTimeout and AnisotropicFiltering: a portrait
// phone screen of 720 x 1280 pixels that SetResolution resizes at once; the settings are only kept.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate)
        {
            width = w;
            height = h;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum AnisotropicFiltering { Disable, Enable }

    public static class QualitySettings
    {
        public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
        public static int vSyncCount = 1;
    }
}
