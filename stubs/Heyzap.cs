// Stand-in for the Heyzap ad SDK, an ad service that is not rebuilt: each call prints one line and
// nothing goes to the network.
public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(string publisherId, int flags) => UnityEngine.Engine.Print("HeyzapAds.start " + publisherId);
}

public static class HZInterstitialAd
{
    public static void show(string tag) => UnityEngine.Engine.Print("HZInterstitialAd.show");
}
