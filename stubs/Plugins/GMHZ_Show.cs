// Stand-in for the ad service plug-in: it serves no ads and never pays a reward by itself;
// nothing here raises IncentivizedComplited.
using System;
using UnityEngine;

public class GMHZ_Show
{
    private static GMHZ_Show instance;

    /// <summary>One instance for the whole run, so delegates to its methods compare equal.</summary>
    public static GMHZ_Show Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GMHZ_Show();
            }
            return instance;
        }
    }

    /// <summary>No rewarded ad is ever ready here.</summary>
    public static bool IncentivizedAvailable
    {
        get { return false; }
    }

    /// <summary>Raised after a rewarded ad in the real plug-in; never raised here.</summary>
    public static Action IncentivizedComplited;

    /// <summary>Interstitial: none is shown.</summary>
    public void ShowNow()
    {
        Debug.Log("Ad stand-in: no interstitial shown");
    }

    /// <summary>Rewarded ad: none is served, so no reward follows.</summary>
    public void ShowIncentivized()
    {
        Debug.Log("Ad stand-in: no rewarded ad served");
    }
}
