// Plain stand-in for the AssetBundles manager scripts: only Utility.GetPlatformName, which names the
// bundle folder for the running OS. No bundles exist here; the engine stand-in's loads report that.
using System;

namespace AssetBundles
{
    public static class Utility
    {
        public static string GetPlatformName() =>
            OperatingSystem.IsWindows() ? "Windows" : OperatingSystem.IsMacOS() ? "OSX" : "Linux";
    }
}
