// Stand-in for the ad service (AdmobControl and the GoogleMobileAds types), which can't be had
// here: an interstitial request is counted and printed, and nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}

public class AdmobControl
{
    private static readonly AdmobControl s_instance = new AdmobControl();
    public int m_interstitials;

    public static AdmobControl Instance
    {
        get { return s_instance; }
    }

    public void showInterstitial()
    {
        m_interstitials++;
        Console.WriteLine("Ad: interstitial requested");
    }
}
