// Stand-in for the GSSdk ad and analytics SDK: it shows no ad and sends nothing. It prints each
// call, and keeps whether the banner is shown and the last ad sequence asked for.
using UnityEngine;

public class GSSdk
{
    public static GSSdk Instance = new GSSdk();
    public bool BannerShown;
    public int LastSequence = -1;

    public void ShowBanner()
    {
        BannerShown = true;
        Debug.Log("ads: banner shown");
    }

    public void HideBanner()
    {
        BannerShown = false;
        Debug.Log("ads: banner hidden");
    }

    public void ShowSequence(int index)
    {
        LastSequence = index;
        Debug.Log("ads: sequence " + index);
    }

    public void LogScreen(string screen)
    {
        Debug.Log("analytics: screen " + screen);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("analytics: " + category + " " + action + " " + label + " " + value);
    }

    public string MoreFunURL()
    {
        return "https://example.com/more-fun";
    }

    public string RateUsURL()
    {
        return "https://example.com/rate-us";
    }
}
