// Stand-in for the AdMob banner-ad plugin: records and prints the banner it is asked for.
public enum AdMobBanner { BANNER, SMART_BANNER }

public enum AdMobLocation { TOP_CENTER, BOTTOM_CENTER }

public static class AdMob
{
    // The banner on screen, e.g. "BANNER TOP_CENTER"; null when there is none.
    public static string banner;

    public static void createBanner(string iosAdUnitID, string androidAdUnitID, AdMobBanner bannerType, AdMobLocation location)
    {
        banner = bannerType + " " + location;
        UnityEngine.Runtime.Print("banner shown " + banner);
    }

    public static void destroyBanner()
    {
        if (banner == null) return;
        banner = null;
        UnityEngine.Runtime.Print("banner removed");
    }
}
