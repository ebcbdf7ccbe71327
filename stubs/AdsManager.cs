// Stand-in for the ad service: no network; each call writes one line naming its placement.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager ();

    public void ShownativeaddLargeTopLeft () { Show ("native large top left"); }

    public void ShownativeaddLargeTopRight () { Show ("native large top right"); }

    public void ShownativeaddsmallTopLeft () { Show ("native small top left"); }

    public void ShownativeaddsmallBottomLeft () { Show ("native small bottom left"); }

    public void ShownativeaddsmallBottomRight () { Show ("native small bottom right"); }

    public void ShowUnityAddAndHeyzapp () { Show ("Unity and Heyzap interstitial"); }

    public void ShowUnityAddAndAdmob () { Show ("Unity and AdMob interstitial"); }

    public void DestroyNativeSmallTopLeft () { Remove ("native small top left"); }

    public void DestroyNativeSmallTopRight () { Remove ("native small top right"); }

    public void DestroyNativeSmallBottomLeft () { Remove ("native small bottom left"); }

    public void DestroyNativeSmallBottomRight () { Remove ("native small bottom right"); }

    private static void Show (string placement)
    {
        Console.WriteLine ("Ad shown: " + placement);
    }

    private static void Remove (string placement)
    {
        Console.WriteLine ("Ad removed: " + placement);
    }
}
