// Stand-in for the ad services: it shows no ad and prints each one asked for.
using System;

public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();
    public void ShowBanner() => Console.WriteLine("ad ShowBanner");
    public void RemoveBanner() => Console.WriteLine("ad RemoveBanner");
    public void ShowUnityAd() => Console.WriteLine("ad ShowUnityAd");
    public void ShowChartbost() => Console.WriteLine("ad ShowChartbost");
}
