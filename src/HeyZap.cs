/*
 * Starts the Heyzap SDK with a publisher ID and no option flags, then requests an interstitial
 * with an empty tag.
 */
using System;
using UnityEngine;

[Serializable]
public class HeyZap : MonoBehaviour
{
    public HeyZap() {}
    public virtual void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.show("");
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
