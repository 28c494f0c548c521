using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class HeyZap : MonoBehaviour
{
    public HeyZap() {}
    public virtual void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        // An empty tag is passed to show the interstitial straight after the SDK starts.
        HZInterstitialAd.show("");
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
