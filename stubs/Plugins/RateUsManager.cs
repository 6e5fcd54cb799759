// Stand-in for the rate-us plug-in: the prompt is only logged.
using UnityEngine;

namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static void ShowRateUsMessage()
        {
            Debug.Log("Rate us: enjoying the game? Rate it!");
        }
    }
}
