// Stand-in for the game's ad service (AdsScript): each call logs its own name, shows nothing and
// reaches no network.
using System.Runtime.CompilerServices;
using UnityEngine;

public static class AdsScript
{
    public static void ShowTopLeftBanner() => Log();
    public static void RemoveTopLeftNativeAd() => Log();
    public static void ShowTopRightNativeAd() => Log();
    public static void RemoveTopRightNativeAd() => Log();
    public static void ShowBottomRightNativeAd() => Log();
    public static void RemoveBottomRightNativeAd() => Log();
    public static void ShowAdOnLevelCompleteOrPause() => Log();
    public static void ShowAdOnLevelFail() => Log();

    private static void Log([CallerMemberName] string call = "") => Debug.Log("AdsScript." + call);
}
